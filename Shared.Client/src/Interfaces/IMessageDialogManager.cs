using Shared.Client.Enums;

namespace Shared.Client.Interfaces;

/// <summary>
/// Shows a modal message and returns the button the user chose.
/// </summary>
public interface IMessageDialogManager
{
    MessageDialogResult Show(string message, string title, MessageDialogButton button = MessageDialogButton.OK, MessageDialogIcon icon = MessageDialogIcon.None);

    MessageDialogResult Show(string message, string title, MessageDialogIcon icon);
}
