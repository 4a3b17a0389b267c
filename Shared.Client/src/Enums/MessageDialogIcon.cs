/*
 * Icons a message dialog can show beside its message text.
 */
namespace Shared.Client.Enums;

public enum MessageDialogIcon
{
    None,
    Error,
    Warning,
    Question,
    Information,
    Stop,
    Success,
    Exclamation
}
