/*
 * Adds a non-null NumCopies integer column to Terminals with default 1, and Down drops it again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;
#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250411164501_AddNumCopiesToTerminal")]
    public partial class AddNumCopiesToTerminal : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default is 1 rather than 0: SQLite fills each existing terminal row with 1, so
            // every terminal present before this step starts at one copy.
            migrationBuilder.AddColumn<int>(
                name: "NumCopies",
                table: "Terminals",
                type: "INTEGER",
                nullable: false,
                defaultValue: 1);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "NumCopies",
                table: "Terminals");
        }
    }
}
