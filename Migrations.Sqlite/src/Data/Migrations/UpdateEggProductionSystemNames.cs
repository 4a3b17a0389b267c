/*
 * Renames four rows of the EggProductionSystems table by rewriting only their Name column, each
 * row picked by its Guid Id key. Up writes the new names. Down writes back the previous names for
 * the same four ids, so applying Up and then Down leaves those Name values as they were.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250414170233_UpdateEggProductionSystemNames")]
public partial class UpdateEggProductionSystemNames : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Each UpdateData call changes only the Name of the row whose Id matches keyValue. Other
        // columns and rows are left as they are.
        migrationBuilder.UpdateData(
            table: "EggProductionSystems",
            keyColumn: "Id",
            keyValue: new Guid("0b895690-9c81-48ea-a8c0-8209c86b3baa"),
            column: "Name",
            value: "Solo");

        migrationBuilder.UpdateData(
            table: "EggProductionSystems",
            keyColumn: "Id",
            keyValue: new Guid("0bd5ca39-2d49-4a13-a272-00b17d92e2d2"),
            column: "Name",
            value: "Ar Livre");

        migrationBuilder.UpdateData(
            table: "EggProductionSystems",
            keyColumn: "Id",
            keyValue: new Guid("1ff59cca-cda7-49c8-aad9-bceb0e667323"),
            column: "Name",
            value: "Gaiolas Melhoradas");

        // Only the final letter differs between this name and the one Down restores.
        migrationBuilder.UpdateData(
            table: "EggProductionSystems",
            keyColumn: "Id",
            keyValue: new Guid("22d00a39-55a7-40c9-9b3d-725ee3cc0e26"),
            column: "Name",
            value: "Biológico");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Down pairs one call with each Up call using the same key, so a rollback restores every
        // name Up replaced. For example, the 0b895690 row goes from "Solo" back to "No Solo".
        migrationBuilder.UpdateData(
            table: "EggProductionSystems",
            keyColumn: "Id",
            keyValue: new Guid("0b895690-9c81-48ea-a8c0-8209c86b3baa"),
            column: "Name",
            value: "No Solo");

        migrationBuilder.UpdateData(
            table: "EggProductionSystems",
            keyColumn: "Id",
            keyValue: new Guid("0bd5ca39-2d49-4a13-a272-00b17d92e2d2"),
            column: "Name",
            value: "Ao Ar Livre");

        migrationBuilder.UpdateData(
            table: "EggProductionSystems",
            keyColumn: "Id",
            keyValue: new Guid("1ff59cca-cda7-49c8-aad9-bceb0e667323"),
            column: "Name",
            value: "Em Gaiolas");

        // This call reverses the last Up call, turning "Biológico" back into "Biológica".
        migrationBuilder.UpdateData(
            table: "EggProductionSystems",
            keyColumn: "Id",
            keyValue: new Guid("22d00a39-55a7-40c9-9b3d-725ee3cc0e26"),
            column: "Name",
            value: "Biológica");
    }
}
