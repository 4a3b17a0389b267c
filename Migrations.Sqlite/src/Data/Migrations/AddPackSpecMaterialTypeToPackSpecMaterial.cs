/*
 * Schema migration that adds a required text column PackSpecMaterialType to PackSpecMaterials and
 * drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250612104243_AddPackSpecMaterialTypeToPackSpecMaterial")]
    public partial class AddPackSpecMaterialTypeToPackSpecMaterial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows need the "Main" default to satisfy the
            // constraint.
            migrationBuilder.AddColumn<string>(
                name: "PackSpecMaterialType",
                table: "PackSpecMaterials",
                type: "TEXT",
                nullable: false,
                defaultValue: "Main");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards the stored values, and reapplying Up sets every existing row
            // to "Main".
            migrationBuilder.DropColumn(
                name: "PackSpecMaterialType",
                table: "PackSpecMaterials");
        }
    }
}
