using ApiServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.DbContexts;

namespace Tests.Support;

/// <summary>
/// A migrated temp SQLite file, with Shared's DB repositories and services registered under their
/// interfaces by the stand-in server's own setup (ServerApp.Create; the server is not started).
/// </summary>
public abstract class DbTestBase : IDisposable
{
    private readonly TestDatabase _database = new();
    private readonly WebApplication _server;

    protected DbTestBase()
    {
        _server = ServerApp.Create("0", _database.FilePath, null);
    }

    protected T Get<T>() where T : notnull => _server.Services.GetRequiredService<T>();

    /// <summary>Inserts rows as they are (navigations included) in one context.</summary>
    protected async Task AddAsync(params object[] rows)
    {
        await using var scope = _server.Services.CreateAsyncScope();
        var context = scope.ServiceProvider.GetRequiredService<AppDbContext>();
        context.AddRange(rows);
        await context.SaveChangesAsync();
    }

    protected async Task<TResult> QueryAsync<TResult>(Func<AppDbContext, Task<TResult>> query)
    {
        await using var scope = _server.Services.CreateAsyncScope();
        return await query(scope.ServiceProvider.GetRequiredService<AppDbContext>());
    }

    public void Dispose()
    {
        ((IDisposable)_server).Dispose();
        _database.Dispose();
    }
}
