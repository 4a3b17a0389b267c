/*
 * Moves the level number off pack spec materials: Up drops the materials' link to a pack spec and
 * their level number, then creates an empty table for pack spec levels, and Down reverses those
 * steps in the opposite order. Neither direction copies rows, so existing level and pack spec
 * values are lost.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250612104059_RemovePackSpecIdAndLevelNumberFromPackSpecMaterial")]
    public partial class RemovePackSpecIdAndLevelNumberFromPackSpecMaterial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key is dropped first, before its index and column, so no constraint
            // still refers to PackSpecId when that column is removed.
            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterials_PackSpecs_PackSpecId",
                table: "PackSpecMaterials");

            migrationBuilder.DropIndex(
                name: "IX_PackSpecMaterials_PackSpecId",
                table: "PackSpecMaterials");

            // Dropping these columns discards their values; nothing here moves them into
            // PackSpecLevels.
            migrationBuilder.DropColumn(
                name: "LevelNumber",
                table: "PackSpecMaterials");

            migrationBuilder.DropColumn(
                name: "PackSpecId",
                table: "PackSpecMaterials");

            // The level leaves the material: a pack spec now has its levels in a table of their own.
            migrationBuilder.CreateTable(
                name: "PackSpecLevels",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    PackSpecId = table.Column<Guid>(type: "TEXT", nullable: true),
                    LevelNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    Quantity = table.Column<double>(type: "REAL", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Only a primary key is declared, so PackSpecId in this table has no foreign
                    // key or index; Guid and DateTime values are stored as SQLite TEXT.
                    table.PrimaryKey("PK_PackSpecLevels", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table first discards every level row; the steps after it rebuild the
            // old columns, index and key in reverse of Up's order.
            migrationBuilder.DropTable(
                name: "PackSpecLevels");

            // The column is non-null and the old values are gone, so every existing material row
            // gets LevelNumber 0.
            migrationBuilder.AddColumn<int>(
                name: "LevelNumber",
                table: "PackSpecMaterials",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Nullable, so existing rows come back with no pack spec.
            migrationBuilder.AddColumn<Guid>(
                name: "PackSpecId",
                table: "PackSpecMaterials",
                type: "TEXT",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecMaterials_PackSpecId",
                table: "PackSpecMaterials",
                column: "PackSpecId");

            // With NoAction, deleting a pack spec does not cascade to materials that still point
            // at it.
            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterials_PackSpecs_PackSpecId",
                table: "PackSpecMaterials",
                column: "PackSpecId",
                principalTable: "PackSpecs",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
