/*
 * Shows messages as modal WPF message boxes. It translates the shared button and icon choices into
 * MessageBox values, shows the box, and translates the clicked button back into the shared result.
 */
using System.Windows;
using Shared.Client.Enums;
using Shared.Client.Interfaces;

namespace Shared.Client.Wpf.Managers;

/// <summary>
/// Shows the messages as WPF message boxes.
/// </summary>
public class WpfMessageDialogManager : IMessageDialogManager
{
    public MessageDialogResult Show(string message, string title, MessageDialogButton button = MessageDialogButton.OK, MessageDialogIcon icon = MessageDialogIcon.None)
    {
        // Any button value not listed, OK included, shows a single OK button.
        var boxButton = button switch
        {
            MessageDialogButton.OkCancel => MessageBoxButton.OKCancel,
            MessageDialogButton.YesNo => MessageBoxButton.YesNo,
            MessageDialogButton.YesNoCancel => MessageBoxButton.YesNoCancel,
            _ => MessageBoxButton.OK
        };
        // Success has no MessageBox image of its own, so it shows the Information one; unlisted
        // icons show no image.
        var boxImage = icon switch
        {
            MessageDialogIcon.Error => MessageBoxImage.Error,
            MessageDialogIcon.Warning => MessageBoxImage.Warning,
            MessageDialogIcon.Question => MessageBoxImage.Question,
            MessageDialogIcon.Information or MessageDialogIcon.Success => MessageBoxImage.Information,
            MessageDialogIcon.Stop => MessageBoxImage.Stop,
            MessageDialogIcon.Exclamation => MessageBoxImage.Exclamation,
            _ => MessageBoxImage.None
        };
        // Results other than OK, Cancel, Yes and No come back as None.
        return MessageBox.Show(message, title, boxButton, boxImage) switch
        {
            MessageBoxResult.OK => MessageDialogResult.OK,
            MessageBoxResult.Cancel => MessageDialogResult.Cancel,
            MessageBoxResult.Yes => MessageDialogResult.Yes,
            MessageBoxResult.No => MessageDialogResult.No,
            _ => MessageDialogResult.None
        };
    }

    /// <summary>
    /// This overload always shows a single OK button.
    /// </summary>
    public MessageDialogResult Show(string message, string title, MessageDialogIcon icon) => Show(message, title, MessageDialogButton.OK, icon);
}
