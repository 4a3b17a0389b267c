/*
 * An Entity Framework Core migration that edits seed rows in the TerminalScreens table. Up renames
 * one existing screen and inserts a new screen with code "eggsReceipt". Down deletes that inserted
 * row and writes back the earlier name. Both rows are matched by fixed Guid keys, so Up and Down
 * must use the same Ids to stay reversible.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250416090744_InsertEggsReceiptIntoTerminalScreen")]
    public partial class InsertEggsReceiptIntoTerminalScreen : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Changes only the Name column of the row with this Id.
            migrationBuilder.UpdateData(
                table: "TerminalScreens",
                keyColumn: "Id",
                keyValue: new Guid("17d7343b-9d23-4e6e-b00e-e05eaa99549c"),
                column: "Name",
                value: "Receção de Mercadorias");

            // The new row starts inactive, with year-1 timestamps and null user Ids.
            migrationBuilder.InsertData(
                table: "TerminalScreens",
                columns: new[] { "Id", "Code", "CreatedAt", "CreatedByUserId", "IsActive", "IsDeleted", "Name", "UpdatedAt", "UpdatedByUserId" },
                values: new object[] { new Guid("2921e236-df13-4e63-8616-fa0445a7ec7e"), "eggsReceipt", new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified), null, false, false, "Receção de Ovos", new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified), null });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down undoes Up's steps in reverse order, removing the inserted row first.
            migrationBuilder.DeleteData(
                table: "TerminalScreens",
                keyColumn: "Id",
                keyValue: new Guid("2921e236-df13-4e63-8616-fa0445a7ec7e"));

            // Puts back the Name that Up overwrote.
            migrationBuilder.UpdateData(
                table: "TerminalScreens",
                keyColumn: "Id",
                keyValue: new Guid("17d7343b-9d23-4e6e-b00e-e05eaa99549c"),
                column: "Name",
                value: "Entrada de Fornecedor");
        }
    }
}
