/*
 * Adds two optional text columns, LabelPrinter and DocumentPrinter, to Terminals and drops both on
 * downgrade. Existing terminals start with null in each, so code reading these columns meets
 * terminals with no printer set.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250408154903_AddTerminalPrinters")]
    public partial class AddTerminalPrinters : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable with no default, the column can be added to a table that already has
            // rows without supplying a value for them.
            migrationBuilder.AddColumn<string>(
                name: "LabelPrinter",
                table: "Terminals",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DocumentPrinter",
                table: "Terminals",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Stored printer names are lost on downgrade; a later Up brings both columns back
            // empty.
            migrationBuilder.DropColumn(
                name: "LabelPrinter",
                table: "Terminals");

            migrationBuilder.DropColumn(
                name: "DocumentPrinter",
                table: "Terminals");
        }
    }
}
