/*
 * Starts the Backoffice step by step, each step needing the one before it. The container supplies
 * the data directory for the log file, the session gets its terminal and mode, the API connection
 * is awaited, and then the main window opens. Any exception in these steps ends in the catch and
 * exit code 1.
 */
using System.Windows;
using Backoffice.Infrastructure;
using Backoffice.UI.Views;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Models;
using Shared.DI.Infrastructure;
using Shared.Interfaces;

namespace Backoffice;

/// <summary>
/// The Backoffice's start: log, services, session from the settings, connection to the API server,
/// then the main window. A failure is shown and ends the program.
/// </summary>
public partial class App : Application
{
    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        try
        {
            var services = new ServiceCollection();
            ServiceConfiguration.ConfigureServices(services);
            var provider = services.BuildServiceProvider();
            ServiceLocator.Initialize(provider);

            var dataDirectory = provider.GetRequiredService<IAppHelperService>().PermanentDataDirectory;
            Log.Logger = new LoggerConfiguration()
                .WriteTo.File(System.IO.Path.Join(dataDirectory, "backoffice.log"))
                .CreateLogger();

            var session = provider.GetRequiredService<SessionManager>();
            // Guid.Parse throws on a missing or malformed TerminalId, which aborts startup through
            // the catch.
            session.TerminalId = Guid.Parse(provider.GetRequiredService<SettingsManager>().LoadSettings().TerminalId);
            // This is set before any window is resolved, so the IMessageDialogManager factory
            // picks the WPF dialog manager.
            session.ApplicationMode = ApplicationMode.Backoffice;

            await provider.GetRequiredService<IApiClient>().ConnectAsync();

            MainWindow = provider.GetRequiredService<MainWindow>();
            MainWindow.Show();
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }
        catch (Exception ex)
        {
            // A failure that happens before the logger is configured goes to Serilog's default
            // logger, which writes nothing.
            Log.Fatal(ex, "Backoffice start failed");
            MessageBox.Show(ex.Message, "Erro ao iniciar", MessageBoxButton.OK, MessageBoxImage.Error);
            Shutdown(1);
        }
    }

    protected override void OnExit(ExitEventArgs e)
    {
        Log.CloseAndFlush();
        base.OnExit(e);
    }
}
