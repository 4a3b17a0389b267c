using System.Windows;
using Shared.Client.Managers;
using Shared.Client.Wpf.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The configuration of this program's terminal (printers, copies): hosts <see cref="TerminalConfigurationViewModel"/>.
/// </summary>
public partial class TerminalDetailWindow : Window
{
    public TerminalDetailWindow(SessionManager sessionManager)
    {
        InitializeComponent();
        DataContext = new TerminalConfigurationViewModel(sessionManager.TerminalId!.Value);
    }
}
