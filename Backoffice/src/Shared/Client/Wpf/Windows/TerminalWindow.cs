/*
 * A WPF window type that declares no members beyond those of Window.
 */
using System.Windows;

namespace Shared.Client.Wpf.Windows;

public class TerminalWindow : Window
{
}
