namespace Shared.Client.Enums;

public enum MessageDialogButton
{
    OK,
    /// <summary>
    /// The screens spell it both ways.
    /// </summary>
    Ok = OK,
    OkCancel,
    YesNo,
    YesNoCancel
}
