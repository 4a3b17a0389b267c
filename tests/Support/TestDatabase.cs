using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

namespace Tests.Support;

/// <summary>
/// A new SQLite file in the temp folder, migrated with the project's migrations (all of them, or up to
/// the one named). Dispose deletes the file.
/// </summary>
public sealed class TestDatabase : IDisposable
{
    public string FilePath { get; }
    public string ConnectionString { get; }
    public DbContextOptions<AppDbContext> Options { get; }

    public TestDatabase(string? targetMigration = null)
    {
        FilePath = Path.Combine(Path.GetTempPath(), $"eggpacking-test-{Guid.NewGuid():N}.db");
        ConnectionString = new SqliteConnectionStringBuilder { DataSource = FilePath }.ToString();
        Options = new DbContextOptionsBuilder<AppDbContext>()
            .UseSqlite(ConnectionString, b => b.MigrationsAssembly("Migrations.Sqlite"))
            .Options;
        using var context = NewContext();
        context.GetService<IMigrator>().Migrate(targetMigration);
    }

    public AppDbContext NewContext() => new(Options);

    public void Dispose()
    {
        SqliteConnection.ClearAllPools();
        File.Delete(FilePath);
    }
}
