/*
 * Adds a required SuppliesEggs flag to Suppliers, false for every existing supplier, and drops it
 * again on downgrade.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddSuppliesEggsToSupplier : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite needs a non-null default to add a NOT NULL column to a table that may already
            // hold rows.
            migrationBuilder.AddColumn<bool>(
                name: "SuppliesEggs",
                table: "Suppliers",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "SuppliesEggs",
                table: "Suppliers");
        }
    }
}
