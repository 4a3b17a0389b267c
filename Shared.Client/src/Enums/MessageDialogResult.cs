/*
 * Outcome of a message dialog; None is the zero default value.
 */
namespace Shared.Client.Enums;

public enum MessageDialogResult
{
    None,
    OK,
    Cancel,
    Yes,
    No
}
