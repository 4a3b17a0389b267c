/*
 * Adds a required IsSystemBaseUnit flag to the UOM table, stored as a SQLite INTEGER so that
 * existing rows read as false. It then sets the flag to 1 on the one row whose Id matches the
 * fixed value in the UPDATE. Down removes the column again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250513144139_AddIsSystemBaseUnitToUOM")]
    public partial class AddIsSystemBaseUnitToUOM : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Add the new column with a default value of false
            migrationBuilder.AddColumn<bool>(
                name: "IsSystemBaseUnit",
                table: "UOM",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
                
            // Mark the unit with this id as a system base unit
            migrationBuilder.Sql(@"
                UPDATE UOM
                SET IsSystemBaseUnit = 1
                WHERE Id = '4F36F3FE-F2B6-4E92-8E3F-CCE7C21C05D1'
            ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column also discards the flag set on that row. Running Up again
            // re-creates the column as false and marks only that Id.
            migrationBuilder.DropColumn(
                name: "IsSystemBaseUnit",
                table: "UOM");
        }
    }
}
