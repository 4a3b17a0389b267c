// Stand-in for the product's API server: builds the web host of ApiHub over its own database.
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.DB.Repositories;
using Shared.Interfaces;
using Reporting.Services;

namespace ApiServer;

public static class ServerApp
{
    /// <summary>
    /// The server on 127.0.0.1 at <paramref name="port"/>, its database migrated and, when a data
    /// file is given, loaded with it. The hub answers at /hub.
    /// </summary>
    public static WebApplication Create(string port, string databaseFile, string? dataFile)
    {
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        builder.Services.AddSignalR(o => o.EnableDetailedErrors = true)
            .AddJsonProtocol(o => o.PayloadSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve);
        builder.Services.AddDbContext<AppDbContext>(options => options.UseSqlite($"Data Source=\"{databaseFile}\"", b =>
        {
            b.MigrationsAssembly("Migrations.Sqlite");
            b.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery);
        }));
        builder.Services.AddTransient(typeof(IRepository<>), typeof(DBRepository<>));
        // Shared's DB repositories and services, each under its interfaces, as BarnEntry has them.
        foreach (var type in typeof(DBRepository<>).Assembly.GetTypes().Where(t => t.Namespace is "Shared.DB.Repositories" or "Shared.DB.Services" && t.IsClass && !t.IsAbstract && !t.IsGenericType))
        {
            foreach (var contract in type.GetInterfaces().Where(i => !i.IsGenericType))
            {
                builder.Services.AddTransient(contract, type);
            }
        }
        builder.Services.AddSingleton<IAppHelperService>(new ServerDataFolder(Path.GetDirectoryName(Path.GetFullPath(databaseFile))!));
        builder.Services.AddTransient<LocalReportFileService>();

        var app = builder.Build();
        using (var scope = app.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<AppDbContext>();
            context.Database.Migrate();
            if (dataFile != null)
            {
                LoadData(context, app.Services.GetRequiredService<LocalReportFileService>(), dataFile);
            }
        }
        app.MapHub<ApiHub>("/hub");
        return app;
    }

    /// <summary>
    /// Adds each row of the file that the database lacks. The keys are entity names ("Series",
    /// "Location", "Terminal", ...), the values lists of those entities as they travel on the wire.
    /// A row without an UpdatedAt is stamped now, so that clients take it as newer than theirs.
    /// "ReportFile" rows go to the server's report files.
    /// </summary>
    public static void LoadData(AppDbContext context, LocalReportFileService reportFiles, string path)
    {
        using var json = JsonDocument.Parse(File.ReadAllText(path));
        foreach (var table in json.RootElement.EnumerateObject())
        {
            if (table.Name == nameof(ReportFile))
            {
                reportFiles.SyncManyAsync(table.Value.Deserialize<List<ReportFile>>()!).Wait();
                continue;
            }
            var entityType = context.Model.GetEntityTypes().FirstOrDefault(t => t.ClrType.Name == table.Name)
                ?? throw new InvalidDataException($"Unknown entity in {path}: {table.Name}");
            var rows = (System.Collections.IEnumerable)table.Value.Deserialize(typeof(List<>).MakeGenericType(entityType.ClrType))!;
            foreach (BaseEntity row in rows)
            {
                if (row.UpdatedAt == default)
                    row.UpdatedAt = DateTime.UtcNow;
                if (row.Id == null || context.Find(entityType.ClrType, row.Id) == null)
                    context.Add(row);
            }
        }
        context.SaveChanges();
    }
}
