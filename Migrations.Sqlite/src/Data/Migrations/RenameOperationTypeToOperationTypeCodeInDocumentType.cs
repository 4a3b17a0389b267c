/*
 * Renames the OperationType column of the DocumentTypes table to OperationTypeCode for the
 * AppDbContext schema, with Down undoing it; the Migration attribute's id orders it among the
 * other migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

#pragma warning disable CA1861

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250616171436_RenameOperationTypeToOperationTypeCodeInDocumentType")]
    public partial class RenameOperationTypeToOperationTypeCodeInDocumentType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming in place keeps each row's stored value, which dropping and re-adding the
            // column would lose.
            migrationBuilder.RenameColumn(
                table: "DocumentTypes",
                name: "OperationType",
                newName: "OperationTypeCode");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The names are swapped from Up, so rolling back restores the original column name and
            // its data.
            migrationBuilder.RenameColumn(
                table: "DocumentTypes",
                name: "OperationTypeCode",
                newName: "OperationType");
        }
    }
}
