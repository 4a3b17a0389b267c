using System.Windows;

namespace Shared.Client.Wpf.Common;

/// <summary>
/// Base of the touch-mode dialogs.
/// </summary>
public class TerminalDialog : Window
{
}
