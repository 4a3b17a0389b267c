/*
 * Adds two optional self-referencing links to the Terminals table, DocumentPrinterTerminalId and
 * LabelPrinterTerminalId, each pointing at another row's Id in the same table. Up creates the
 * columns first, then an index on each, then the foreign keys. Down undoes the same steps in
 * reverse dependency order.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250409103443_AddPrinterTerminalIdFieldsToTerminal")]
    public partial class AddPrinterTerminalIdFieldsToTerminal : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable so existing terminal rows get null and need no default value; the Guid is
            // stored as SQLite TEXT.
            migrationBuilder.AddColumn<Guid>(
                name: "DocumentPrinterTerminalId",
                table: "Terminals",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "LabelPrinterTerminalId",
                table: "Terminals",
                type: "TEXT",
                nullable: true);

            // Gives each new column its own index so lookups and foreign-key checks on the
            // referencing column do not scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_Terminals_DocumentPrinterTerminalId",
                table: "Terminals",
                column: "DocumentPrinterTerminalId");

            migrationBuilder.CreateIndex(
                name: "IX_Terminals_LabelPrinterTerminalId",
                table: "Terminals",
                column: "LabelPrinterTerminalId");

            // The principal table is Terminals itself, so a terminal refers to another terminal
            // row rather than to a separate printer table.
            migrationBuilder.AddForeignKey(
                name: "FK_Terminals_Terminals_DocumentPrinterTerminalId",
                table: "Terminals",
                column: "DocumentPrinterTerminalId",
                principalTable: "Terminals",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_Terminals_Terminals_LabelPrinterTerminalId",
                table: "Terminals",
                column: "LabelPrinterTerminalId",
                principalTable: "Terminals",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Foreign keys are dropped before their indexes and columns because they depend on
            // those columns.
            migrationBuilder.DropForeignKey(
                name: "FK_Terminals_Terminals_DocumentPrinterTerminalId",
                table: "Terminals");

            migrationBuilder.DropForeignKey(
                name: "FK_Terminals_Terminals_LabelPrinterTerminalId",
                table: "Terminals");

            migrationBuilder.DropIndex(
                name: "IX_Terminals_DocumentPrinterTerminalId",
                table: "Terminals");

            migrationBuilder.DropIndex(
                name: "IX_Terminals_LabelPrinterTerminalId",
                table: "Terminals");

            // Columns go last, once no constraint or index still refers to them.
            migrationBuilder.DropColumn(
                name: "DocumentPrinterTerminalId",
                table: "Terminals");

            migrationBuilder.DropColumn(
                name: "LabelPrinterTerminalId",
                table: "Terminals");
        }
    }
}
