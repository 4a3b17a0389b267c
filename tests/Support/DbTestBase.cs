using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.DbContexts;
using Shared.DB.Repositories;

namespace Tests.Support;

/// <summary>
/// A migrated temp SQLite file, with Shared's DB repositories and services registered under their
/// interfaces, as BarnEntry registers them.
/// </summary>
public abstract class DbTestBase : IDisposable
{
    private readonly TestDatabase _database = new();
    private readonly ServiceProvider _provider;

    protected DbTestBase()
    {
        var services = new ServiceCollection();
        services.AddDbContext<AppDbContext>(o => o.UseSqlite(_database.ConnectionString), ServiceLifetime.Scoped);
        foreach (var type in typeof(DBRepository<>).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericType))
        {
            foreach (var contract in type.GetInterfaces().Where(i => i.Namespace is "Shared.DB.Interfaces" or "Shared.Interfaces" && !i.IsGenericType))
            {
                services.AddTransient(contract, type);
            }
        }
        _provider = services.BuildServiceProvider();
    }

    protected T Get<T>() where T : notnull => _provider.GetRequiredService<T>();

    /// <summary>Inserts rows as they are (navigations included) in one context.</summary>
    protected async Task AddAsync(params object[] rows)
    {
        await using var scope = _provider.CreateAsyncScope();
        var context = scope.ServiceProvider.GetRequiredService<AppDbContext>();
        context.AddRange(rows);
        await context.SaveChangesAsync();
    }

    protected async Task<TResult> QueryAsync<TResult>(Func<AppDbContext, Task<TResult>> query)
    {
        await using var scope = _provider.CreateAsyncScope();
        return await query(scope.ServiceProvider.GetRequiredService<AppDbContext>());
    }

    public void Dispose()
    {
        _provider.Dispose();
        _database.Dispose();
    }
}
