/*
 * Sets the Code column of two seeded EggGrades rows, each found by its Id key, to "A" and "B" when
 * applied, and clears both codes when rolled back. Up and Down write to the same two Id values, so
 * each undoes the other's writes. EF Core orders this migration among the AppDbContext migrations
 * by the identifier in its Migration attribute.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250415140329_FixEggGradeCodeSeeds")]
    public partial class FixEggGradeCodeSeeds : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each UpdateData call changes only the row whose Id equals keyValue.
            migrationBuilder.UpdateData(
                table: "EggGrades",
                keyColumn: "Id",
                keyValue: new Guid("00810bea-164e-4f81-ab39-ace600a7876a"),
                column: "Code",
                value: "A");

            // The second seeded row gets B. The two updates touch different rows, so their order
            // does not matter.
            migrationBuilder.UpdateData(
                table: "EggGrades",
                keyColumn: "Id",
                keyValue: new Guid("63a469b5-ddc9-4625-bbf2-8183dac9dd02"),
                column: "Code",
                value: "B");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback writes an empty Code to the row that Up set to A, using the same Guid.
            migrationBuilder.UpdateData(
                table: "EggGrades",
                keyColumn: "Id",
                keyValue: new Guid("00810bea-164e-4f81-ab39-ace600a7876a"),
                column: "Code",
                value: "");

            // The same applies to the row that Up set to B. These Guids must match those in Up, or
            // rollback would miss the rows that Up changed.
            migrationBuilder.UpdateData(
                table: "EggGrades",
                keyColumn: "Id",
                keyValue: new Guid("63a469b5-ddc9-4625-bbf2-8183dac9dd02"),
                column: "Code",
                value: "");
        }
    }
}
