/*
 * Checks the migrations against the entity model. Every table's columns must match the model and
 * round-trip a full row, and the seed rows that the code looks up by code must exist with the
 * expected settings. The stock tracking migrations must also fill in tracking types for products
 * already stored. Each test works on its own TestDatabase; the first opens a raw SQLite connection
 * to switch off foreign keys and read table info.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.Data.Enums;
using Tests.Support;

namespace Tests;

public class MigrationsTests
{
    [Fact]
    public void Every_mapped_table_has_exactly_the_models_columns_and_keeps_a_full_row()
    {
        using var db = new TestDatabase();
        using var connection = new SqliteConnection(db.ConnectionString);
        connection.Open();
        // The context below reuses this open connection, so with foreign keys off each table can
        // take a row whose foreign keys are random Guids pointing nowhere.
        Exec(connection, "PRAGMA foreign_keys = OFF");
        var options = new DbContextOptionsBuilder<AppDbContext>().UseSqlite(connection).Options;

        using var context = new AppDbContext(options);
        var rows = new List<object>();
        foreach (var entityType in context.Model.GetEntityTypes())
        {
            var table = entityType.GetTableName()!;
            // Columns are compared as sorted lists, so order does not matter, but a missing or
            // extra column fails.
            var modelColumns = entityType.GetProperties().Select(p => p.GetColumnName()).Order();
            Assert.Equal(modelColumns, TableColumns(connection, table).Order());

            // Every mapped property gets a sample value from SampleValue, so a column that loses
            // or changes the value shows up on reading back.
            var row = Activator.CreateInstance(entityType.ClrType)!;
            foreach (var property in entityType.GetProperties())
            {
                property.PropertyInfo!.SetValue(row, SampleValue(property.ClrType));
            }
            context.Add(row);
            rows.Add(row);
        }
        context.SaveChanges();

        // A second context has nothing tracked, so Find reads each row from the database instead
        // of returning the instance just saved.
        using var reader = new AppDbContext(options);
        foreach (var row in rows)
        {
            var entityType = reader.Model.FindEntityType(row.GetType())!;
            // The cast requires every mapped entity to derive from BaseEntity; any other would
            // throw here.
            var read = reader.Find(row.GetType(), ((BaseEntity)row).Id)!;
            foreach (var property in entityType.GetProperties())
            {
                Assert.Equal(property.PropertyInfo!.GetValue(row), property.PropertyInfo.GetValue(read));
            }
        }
    }

    [Fact]
    public void Seed_rows_that_the_code_looks_up_by_code_exist()
    {
        using var db = new TestDatabase();
        using var context = db.NewContext();

        // Each document type code the code relies on, with the operation type its seed row must
        // carry.
        var operationTypes = new Dictionary<string, OperationType>
        {
            ["GR"] = OperationType.ReceptionEgg, ["RF"] = OperationType.Reception, ["RM"] = OperationType.Reception,
            ["OP"] = OperationType.Production, ["MS"] = OperationType.MoveFlockInventory, ["GT"] = OperationType.Change,
            ["EX"] = OperationType.Selling, ["EC"] = OperationType.Selling,
        };
        var types = context.DocumentTypes.ToList();
        var mappings = context.DocumentTypeDocumentStatusMappings.Include(m => m.DocumentStatus).ToList();
        foreach (var (code, operationType) in operationTypes)
        {
            var type = Assert.Single(types, t => t.Code == code);
            Assert.Equal(operationType, type.OperationType);
            var initial = Assert.Single(mappings, m => m.DocumentTypeId == type.Id && m.IsInitial);
            // The initial mapping of each type must be the open status, selectable and
            // cancellable.
            Assert.True(initial.DocumentStatus!.Code == "open" && initial.CanBeSelected && initial.CanBeCanceled);
            Assert.Contains(mappings, m => m.DocumentTypeId == type.Id && m.DocumentStatus!.Code == "finished" && m.IsFinal);
            Assert.Contains(mappings, m => m.DocumentTypeId == type.Id && m.DocumentStatus!.Code == "canceled");
        }
        // RM's seed row must keep exactly this id.
        Assert.Equal(new Guid("6d064491-dd82-4862-9c67-f84323ae71ee"), types.Single(t => t.Code == "RM").Id);

        // Equivalent ignores order but fails on any missing or extra code.
        Assert.Equivalent(new[] { "open", "finished", "closed", "canceled", "approved", "rejected", "quality_control", "confirmed" },
            context.DocumentStatuses.Select(s => s.Code).ToList());
        Assert.Equivalent(new[] { "rawegg", "gradedegg", "packagedegg" }, context.ProductTypes.Select(t => t.Code).ToList());
        Assert.Equivalent(new[] { "hatchery", "production", "purchased" }, context.LotTypes.Select(t => t.Code).ToList());
        Assert.Single(context.HandlingUnitTypes, t => t.Code == HandlingUnitType.Pallet);
        Assert.Single(context.ProductionStates, s => s.Code == "pending");
        Assert.Single(context.StockTrackingTypes, t => t.Code == "lot");
        Assert.Equal(new[] { 0, 1, 2, 3 }, context.EggProductionSystems.Select(s => s.Code).Order().ToList());
        // The raw SQL of AddIsSystemBaseUnitToUOM compares the id in upper case.
        Assert.True(context.UOM.Single(u => u.IsSystemBaseUnit).Id == new Guid("4f36f3fe-f2b6-4e92-8e3f-cce7c21c05d1"));
    }

    [Fact]
    public void Stock_tracking_migrations_keep_existing_products_and_give_egg_products_lot_tracking()
    {
        // The database is migrated only up to the named migration, so the products below are
        // stored before the remaining migrations run.
        using var db = new TestDatabase("20250429140500_HandlingUnitProductTable");
        using (var connection = new SqliteConnection(db.ConnectionString))
        {
            connection.Open();
            // One product is a raw egg and the other has no product type, and neither has a
            // tracking type. Both statements run in this one command.
            Exec(connection, """
                INSERT INTO Products (Id, Reference, ProductTypeId, CreatedAt, UpdatedAt, IsDeleted)
                SELECT 'EGG', 'OVO-L', Id, '2025-01-01', '2025-01-01', 0 FROM ProductTypes WHERE Code = 'rawegg';
                INSERT INTO Products (Id, Reference, CreatedAt, UpdatedAt, IsDeleted) VALUES ('BOX', 'CX', '2025-01-01', '2025-01-01', 0);
                """);
        }
        using var context = db.NewContext();
        context.GetService<IMigrator>().Migrate();

        var tracking = context.Database.SqlQueryRaw<string>(
            "SELECT Products.Reference || ':' || StockTrackingTypes.Code AS Value FROM Products JOIN StockTrackingTypes ON StockTrackingTypes.Id = Products.StockTrackingTypeId ORDER BY 1").ToList();
        // After migrating, the egg product has lot tracking and the other product none.
        Assert.Equal(new[] { "CX:none", "OVO-L:lot" }, tracking);
    }

    private static void Exec(SqliteConnection connection, string sql)
    {
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.ExecuteNonQuery();
    }

    private static List<string> TableColumns(SqliteConnection connection, string table)
    {
        using var command = connection.CreateCommand();
        command.CommandText = $"SELECT name FROM pragma_table_info('{table}')";
        using var reader = command.ExecuteReader();
        var columns = new List<string>();
        while (reader.Read())
        {
            columns.Add(reader.GetString(0));
        }
        return columns;
    }

    private static object SampleValue(Type type)
    {
        // Nullable properties get a value of their underlying type, so no column is left null.
        type = Nullable.GetUnderlyingType(type) ?? type;
        // Enums take their second declared value; an enum with fewer than two values would throw
        // here, as would any unlisted type, named in the NotSupportedException.
        return type switch
        {
            _ when type == typeof(Guid) => Guid.NewGuid(),
            _ when type == typeof(string) => "x",
            _ when type == typeof(DateTime) => new DateTime(2025, 6, 1, 8, 30, 0),
            _ when type == typeof(bool) => true,
            _ when type == typeof(int) => 7,
            _ when type == typeof(double) => 2.5,
            _ when type.IsEnum => Enum.GetValues(type).GetValue(1)!,
            _ => throw new NotSupportedException(type.Name),
        };
    }
}
