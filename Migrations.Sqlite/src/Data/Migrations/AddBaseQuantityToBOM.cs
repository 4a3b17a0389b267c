/*
 * EF Core migration for SQLite that adds a required integer BaseQuantity column to the BOMs table
 * and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250602172442_AddBaseQuantityToBOM")]
    public partial class AddBaseQuantityToBOM : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing BOM rows receive 1, since a NOT NULL column added to a table with data
            // needs a non-null default.
            migrationBuilder.AddColumn<int>(
                name: "BaseQuantity",
                table: "BOMs",
                type: "INTEGER",
                nullable: false,
                defaultValue: 1);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any stored BaseQuantity values are lost here, and reapplying Up resets every row to
            // 1.
            migrationBuilder.DropColumn(
                name: "BaseQuantity",
                table: "BOMs");
        }
    }
}
