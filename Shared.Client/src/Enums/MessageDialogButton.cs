/*
 * Button sets a message dialog can offer; Ok aliases OK.
 */
namespace Shared.Client.Enums;

public enum MessageDialogButton
{
    OK,
    Ok = OK,
    OkCancel,
    YesNo,
    YesNoCancel
}
