/*
 * A single command maps a screen code to a new window and shows it without blocking. Document
 * windows are constructed directly with no document id, while the production and terminal windows
 * are resolved from the service provider so they receive their dependencies.
 */
using System.Windows;
using Backoffice.UI.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;

namespace Backoffice.UI.ViewModels;

/// <summary>
/// The main window's entries: each opens its screen, the document screens on a new document.
/// </summary>
public partial class MainWindowVM : ObservableObject
{
    private readonly IServiceProvider _serviceProvider;

    public MainWindowVM(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Generated as OpenCommand; the command parameter is the screen code, and an unlisted code
    /// throws ArgumentOutOfRangeException before any window is created.
    /// </summary>
    [RelayCommand]
    private void Open(string screen)
    {
        Window window = screen switch
        {
            "GR" => new DocumentGRDetailWindow(),
            "EC" => new DocumentECDetailWindow(),
            "MS" => new DocumentMSDetailWindow(),
            "RF" => new DocumentRFDetailWindow(),
            "RM" => new DocumentRMDetailWindow(),
            "OP" => new DocumentOPDetailWindow(),
            "GT" => new DocumentGTDetailWindow(),
            "EX" => new DocumentEXDetailWindow(),
            "Production" => _serviceProvider.GetRequiredService<ProductionWindow>(),
            "Terminal" => _serviceProvider.GetRequiredService<TerminalDetailWindow>(),
            _ => throw new ArgumentOutOfRangeException(nameof(screen), screen, null),
        };
        // Show rather than ShowDialog, so several screens stay open side by side.
        window.Show();
    }
}
