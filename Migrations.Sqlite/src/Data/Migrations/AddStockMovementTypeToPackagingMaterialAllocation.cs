/*
 * An Entity Framework Core migration that adds a nullable text column for the stock movement type
 * to the packaging material allocations table, and drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250530035113_AddStockMovementTypeToPackagingMaterialAllocation")]
    public partial class AddStockMovementTypeToPackagingMaterialAllocation : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows that already exist get null instead of needing a default value.
            migrationBuilder.AddColumn<string>(
                name: "StockMovementType",
                table: "PackagingMaterialAllocations",
                type: "TEXT",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column loses any values stored in it since Up ran.
            migrationBuilder.DropColumn(
                name: "StockMovementType",
                table: "PackagingMaterialAllocations");
        }
    }
}
