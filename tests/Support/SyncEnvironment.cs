/*
 * Hosts the server built by ServerApp.Create on a loopback port fixed at construction, with its
 * database in a temp SQLite file. It builds BarnEntry client providers whose settings.json points
 * at that server's /hub. The port stays the same for the environment's lifetime, so a stopped and
 * restarted server is found by existing clients at the same URL. StartServerAsync must run before
 * clients connect. DisposeAsync disposes the clients, stops a running server, clears SQLite pools
 * and deletes the database file.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using ApiServer;
using BarnEntry.Infrastructure;
using Microsoft.AspNetCore.Builder;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.DbContexts;
using Shared.Interfaces;

namespace Tests.Support;

/// <summary>
/// The stand-in server on a free port of 127.0.0.1, loaded with the README's sample data, and
/// BarnEntry clients wired by BarnEntry's own ServiceConfiguration, each with a data folder of its own.
/// </summary>
public sealed class SyncEnvironment : IAsyncDisposable
{
    public const string TerminalId = "7e4a1000-0000-4000-8000-000000000001";
    public static readonly Guid SeriesId = new("5e41e500-0000-4000-8000-000000000001");
    public static readonly Guid WarehouseId = new("10ca7100-0000-4000-8000-000000000002");

    /// <summary>
    /// A new Guid per environment gives each test its own server database file.
    /// </summary>
    private readonly string _databaseFile = Path.Join(Path.GetTempPath(), $"eggpacking-server-{Guid.NewGuid():N}.db");
    private readonly int _port;
    private readonly List<ServiceProvider> _clients = [];
    private WebApplication? _server;

    public SyncEnvironment()
    {
        // Binding port 0 lets the OS pick a free port. The listener is stopped at once so the
        // server can bind that port later.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
    }

    public static string SampleDataFile
    {
        get
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder until it reaches the folder holding
            // EggPacking.sln, and takes the sample data from there.
            while (!File.Exists(Path.Join(folder.FullName, "EggPacking.sln")))
                folder = folder.Parent!;
            return Path.Join(folder.FullName, "stubs", "ApiServer", "sample-data.json");
        }
    }

    public async Task StartServerAsync(bool loadSampleData = true)
    {
        // A null sample-data path starts the server without loading data. Restarts pass false
        // because StopServerAsync leaves the database file and its rows in place.
        _server = ServerApp.Create(_port.ToString(), _databaseFile, loadSampleData ? SampleDataFile : null);
        await _server.StartAsync();
    }

    public async Task StopServerAsync()
    {
        // Needs a started server. It sets _server back to null so a later StartServerAsync or
        // DisposeAsync sees it as stopped.
        await _server!.StopAsync();
        await _server.DisposeAsync();
        _server = null;
    }

    /// <summary>
    /// Opens the server's SQLite file directly rather than going through the server, and the caller
    /// owns the returned context.
    /// </summary>
    public AppDbContext ServerContext() =>
        new(new DbContextOptionsBuilder<AppDbContext>().UseSqlite($"Data Source={_databaseFile}").Options);

    public ServiceProvider Client(string terminalId = TerminalId)
    {
        // Each client gets its own temp data folder. settings.json is written there before the
        // provider is built, so the client reads the server URL and terminal id from it.
        var appHelper = new ServerDataFolder(Directory.CreateTempSubdirectory("eggpacking-app-").FullName);
        File.WriteAllText(Path.Join(appHelper.PermanentDataDirectory, "settings.json"),
            JsonSerializer.Serialize(new { ServerUrl = $"http://127.0.0.1:{_port}/hub", TerminalId = terminalId }));
        var collection = new ServiceCollection();
        ServiceConfiguration.ConfigureServices(collection);
        // Registered after ConfigureServices, so resolving IAppHelperService as a single service
        // returns this instance, because the last registration wins.
        collection.AddSingleton<IAppHelperService>(appHelper);
        var provider = collection.BuildServiceProvider();
        // Kept so that DisposeAsync can dispose every client provider it handed out.
        _clients.Add(provider);
        return provider;
    }

    public static AppDbContext LocalContext(IServiceProvider client) =>
        client.CreateScope().ServiceProvider.GetRequiredService<AppDbContext>();

    /// <summary>Waits until the condition holds, for at most 30 seconds.</summary>
    public static async Task<bool> EventuallyAsync(Func<Task<bool>> condition)
    {
        // 150 tries with 200 ms between them gives roughly 30 seconds, plus the time the condition
        // itself takes.
        for (var i = 0; i < 150; i++)
        {
            if (await condition())
                return true;
            await Task.Delay(200);
        }
        return false;
    }

    public async ValueTask DisposeAsync()
    {
        foreach (var client in _clients)
            await client.DisposeAsync();
        if (_server != null)
            await StopServerAsync();
        // Pooled connections can keep the SQLite file open, so the pools are cleared before the
        // delete.
        SqliteConnection.ClearAllPools();
        File.Delete(_databaseFile);
    }
}
