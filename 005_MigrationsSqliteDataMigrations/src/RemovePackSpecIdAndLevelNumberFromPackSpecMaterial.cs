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
            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterials_PackSpecs_PackSpecId",
                table: "PackSpecMaterials");

            migrationBuilder.DropIndex(
                name: "IX_PackSpecMaterials_PackSpecId",
                table: "PackSpecMaterials");

            migrationBuilder.DropColumn(
                name: "LevelNumber",
                table: "PackSpecMaterials");

            migrationBuilder.DropColumn(
                name: "PackSpecId",
                table: "PackSpecMaterials");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "LevelNumber",
                table: "PackSpecMaterials",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<Guid>(
                name: "PackSpecId",
                table: "PackSpecMaterials",
                type: "TEXT",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecMaterials_PackSpecId",
                table: "PackSpecMaterials",
                column: "PackSpecId");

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
