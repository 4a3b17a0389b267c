namespace Shared.Client.Wpf.Managers;

/// <summary>
/// The message dialogs of touch mode: the same message boxes as the desktop.
/// </summary>
public class TerminalMessageDialogManager : WpfMessageDialogManager
{
}
