/*
 * Schema migration against the SQLite store for AppDbContext that removes the SuppliesEggs column
 * from Suppliers, with Down adding it back as a required boolean.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250516012750_RemoveSuppliesEggsFromSupplier")]
    public partial class RemoveSuppliesEggsFromSupplier : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Any values held in the column are discarded here.
            migrationBuilder.DropColumn(
                name: "SuppliesEggs",
                table: "Suppliers");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Re-added rows all read false, since the dropped values are not kept; SQLite stores
            // the boolean as INTEGER.
            migrationBuilder.AddColumn<bool>(
                name: "SuppliesEggs",
                table: "Suppliers",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }
    }
}
