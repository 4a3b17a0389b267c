using BarnEntry.Infrastructure;
using BarnEntry.Managers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace BarnEntry;

/// <summary>
/// The terminal client: brings its local database up to date with the API server and keeps
/// running so that reconnects resync documents.
/// </summary>
public static class Program
{
    public static async Task<int> Main()
    {
        Log.Logger = new LoggerConfiguration()
            .MinimumLevel.Override("Microsoft", Serilog.Events.LogEventLevel.Warning)
            .WriteTo.Console()
            .CreateLogger();

        var collection = new ServiceCollection();
        ServiceConfiguration.ConfigureServices(collection);
        await using var provider = collection.BuildServiceProvider();

        try
        {
            await StartAsync(provider);
            Log.Information("Synchronisation finished; waiting for reconnects (Ctrl+C stops)");
        }
        catch (Exception e)
        {
            Log.Fatal(e, "Synchronisation failed");
            return 1;
        }

        var stopped = new TaskCompletionSource();
        Console.CancelKeyPress += (_, e) =>
        {
            e.Cancel = true;
            stopped.TrySetResult();
        };
        await stopped.Task;
        return 0;
    }

    /// <summary>
    /// Migrates the local database, records the settings' terminal on the first run, connects and
    /// runs the first full synchronisation.
    /// </summary>
    public static async Task StartAsync(IServiceProvider provider)
    {
        using (var scope = provider.CreateScope())
        {
            scope.ServiceProvider.GetRequiredService<AppDbContext>().Database.Migrate();
        }

        // On the first run the terminal is recorded with the oldest timestamp, so that
        // SyncTerminals takes the server's copy of it.
        var terminalId = Guid.Parse(provider.GetRequiredService<SettingsManager>().LoadSettings().TerminalId);
        var terminalRepository = provider.GetRequiredService<ITerminalRepository>();
        if (await terminalRepository.FindByIdAsync(terminalId) == null)
        {
            await terminalRepository.SyncAsync(new Terminal { Id = terminalId });
        }

        var syncManager = provider.GetRequiredService<DBSyncManager>();
        await provider.GetRequiredService<IApiClient>().ConnectAsync();
        await syncManager.SyncAll();
    }
}
