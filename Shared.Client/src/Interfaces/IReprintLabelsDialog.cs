namespace Shared.Client.Interfaces;

/// <summary>
/// Dialog interface for reprinting labels
/// </summary>
public interface IReprintLabelsDialog
{
    /// <summary>
    /// Shows the dialog modally
    /// </summary>
    /// <returns>True if labels were reprinted, false or null otherwise</returns>
    bool? ShowDialog();
}
