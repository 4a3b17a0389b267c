/*
 * EF Core migration that changes the Code and Name of one TerminalScreens row, found by a fixed
 * Id, and puts back the earlier pair when rolled back.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Migrations.Sqlite.Data.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250506153752_RenameEggTransportTerminalScreen")]
    public partial class RenameEggTransportTerminalScreen : Migration {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder) {
            // Both columns are set in one update that matches only the row whose Id equals this
            // Guid; the columns and values arrays pair up by position.
            migrationBuilder.UpdateData(
                table: "TerminalScreens",
                keyColumn: "Id",
                keyValue: new Guid("8d83aac4-8d31-4746-b698-82b6dd770813"),
                columns: new[] { "Code", "Name" },
                values: new object[] { "eggTransport", "Transporte de Ovos" }
            );
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder) {
            // The key Guid must match the one in Up so the rollback restores the same row to its
            // previous Code and Name.
            migrationBuilder.UpdateData(
                table: "TerminalScreens",
                keyColumn: "Id",
                keyValue: new Guid("8d83aac4-8d31-4746-b698-82b6dd770813"),
                columns: new[] { "Code", "Name" },
                values: new object[] { "shippingDocument", "Guia de Transporte" }
            );
        }
    }
}
