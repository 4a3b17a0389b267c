/*
 * Sets the IsActive column of one TerminalScreens row, matched by its Id Guid, to false when
 * applied and back to true when reverted; no other column or row is touched.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations; 

/// <inheritdoc />
[DbContext(typeof(AppDbContext))]
[Migration("20250527091322_MakePackingMaterialTransportTerminalScreenInactive")]
public partial class MakePackingMaterialTransportTerminalScreenInactive : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The same Guid must appear in Down so that reverting updates the same row.
        migrationBuilder.UpdateData(
            table: "TerminalScreens",
            keyColumn: "Id",
            keyValue: new Guid("56c11c77-bb1d-4123-b881-cb1e1f2fb8bf"),
            column: "IsActive",
            value: false);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Down always writes true rather than the value held before Up ran.
        migrationBuilder.UpdateData(
            table: "TerminalScreens",
            keyColumn: "Id",
            keyValue: new Guid("56c11c77-bb1d-4123-b881-cb1e1f2fb8bf"),
            column: "IsActive",
            value: true);
    }
}
