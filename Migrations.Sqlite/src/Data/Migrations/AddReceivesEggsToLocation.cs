/*
 * Adds a required ReceivesEggs flag to Locations on upgrade, set to false on every row already
 * there, and removes it on downgrade.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250421140853_AddReceivesEggsToLocation")]
    public partial class AddReceivesEggsToLocation : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite only adds a NOT NULL column when it has a non-null default, so defaultValue
            // is what lets this run on a table that already holds rows.
            migrationBuilder.AddColumn<bool>(
                name: "ReceivesEggs",
                table: "Locations",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ReceivesEggs",
                table: "Locations");
        }
    }
}
