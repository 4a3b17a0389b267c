namespace Shared.Util;

public static class DocumentUtil
{
    /// <summary>
    /// The chosen day at the current time of day.
    /// </summary>
    public static DateTime AdjustTime(DateTime date)
    {
        return date.Date + DateTime.Now.TimeOfDay;
    }
}
