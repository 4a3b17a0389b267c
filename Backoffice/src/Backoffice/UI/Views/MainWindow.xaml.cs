using System.Windows;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The Backoffice's main window: an entry for each screen.
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow(MainWindowVM vm)
    {
        InitializeComponent();
        DataContext = vm;
    }
}
