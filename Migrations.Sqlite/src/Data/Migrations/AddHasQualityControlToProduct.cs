/*
 * Adds a required boolean HasQualityControl column to the Products table on upgrade, and drops it
 * on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Sqlite.Data.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Shared.Data.DbContexts.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250509045547_AddHasQualityControlToProduct")]
    public partial class AddHasQualityControlToProduct : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite has no boolean type, so the flag is stored as INTEGER. The false default
            // fills existing rows, which the NOT NULL constraint requires.
            migrationBuilder.AddColumn<bool>(
                name: "HasQualityControl",
                table: "Products",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards the stored flags, so running Up again sets every row
            // back to false.
            migrationBuilder.DropColumn(
                name: "HasQualityControl",
                table: "Products");
        }
    }
}
