/*
 * Swaps the unique index on TerminalTypes.Code for one filtered to rows where IsDeleted is 0, so
 * codes stay unique only among undeleted rows. Down restores the unfiltered unique index.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250414125937_FixCodeUniqueIndexInTerminalType")]
    public partial class FixCodeUniqueIndexInTerminalType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old index is dropped first because the new one reuses its name.
            migrationBuilder.DropIndex(
                name: "IX_TerminalTypes_Code",
                table: "TerminalTypes");

            // A deleted row with code "A" (IsDeleted = 1) no longer blocks a live row with code
            // "A".
            migrationBuilder.CreateIndex(
                name: "IX_TerminalTypes_Code",
                table: "TerminalTypes",
                column: "Code",
                unique: true,
                filter: "IsDeleted = 0");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_TerminalTypes_Code",
                table: "TerminalTypes");

            // This fails if a deleted row and a live row share a code by the time of rollback.
            migrationBuilder.CreateIndex(
                name: "IX_TerminalTypes_Code",
                table: "TerminalTypes",
                column: "Code",
                unique: true);
        }
    }
}
