/*
 * Rolls the schema back by removing the PackagingMaterialAllocations table and returning the three
 * pack-spec tables from plural to singular names, along with their keys and indexes. The steps run
 * in a fixed order: drop every foreign key on the pack-spec tables, drop the allocation table,
 * drop the primary keys, rename the tables and then their indexes, and finally re-create the
 * primary and foreign keys under names built from the singular table names. Constraint names embed
 * the table name, so each key has to be dropped under its plural name and recreated under its
 * singular name rather than simply carried through the rename.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddPackagingMaterialAllocationTable : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Every foreign key is dropped by its current plural-based name before any table or
            // key changes, because the names used here must match the constraints that exist right
            // now. FK_PackSpecMaterials_PackSpecs_PackSpecId also depends on PK_PackSpecs, so it
            // must be gone before that key is dropped further down.
            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterials_PackSpecs_PackSpecId",
                table: "PackSpecMaterials");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterials_Products_ProductId",
                table: "PackSpecMaterials");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterials_Products_SeparatorProductId",
                table: "PackSpecMaterials");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterials_UOM_SeparatorUOMId",
                table: "PackSpecMaterials");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterials_UOM_UOMId",
                table: "PackSpecMaterials");

            // Same pattern for PackSpecProducts: its four foreign keys, one to PackSpecs, one to
            // Products and two to UOM, are removed here and rebuilt at the end of the method with
            // singular-prefixed names.
            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecProducts_PackSpecs_PackSpecId",
                table: "PackSpecProducts");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecProducts_Products_ProductId",
                table: "PackSpecProducts");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecProducts_UOM_QuantityUOMId",
                table: "PackSpecProducts");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecProducts_UOM_TotalQuantityUOMId",
                table: "PackSpecProducts");

            // The key from PackSpecs to HandlingUnitTypes is the last constraint dropped. After
            // this step, none of the foreign keys on the three pack-spec tables that this method
            // recreates still exists under its old name.
            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecs_HandlingUnitTypes_HandlingUnitTypeId",
                table: "PackSpecs");

            // Dropping the table discards all allocation rows, so a rollback cannot be undone
            // without data loss. It comes after the constraint drops and before the table renames.
            migrationBuilder.DropTable(
                name: "PackagingMaterialAllocations");

            // The primary keys are dropped now because their names embed the plural table names.
            // They are re-added after the renames as PK_PackSpec, PK_PackSpecProduct and
            // PK_PackSpecMaterial, each still on the Id column.
            migrationBuilder.DropPrimaryKey(
                name: "PK_PackSpecs",
                table: "PackSpecs");

            migrationBuilder.DropPrimaryKey(
                name: "PK_PackSpecProducts",
                table: "PackSpecProducts");

            migrationBuilder.DropPrimaryKey(
                name: "PK_PackSpecMaterials",
                table: "PackSpecMaterials");

            // Renaming the tables comes after every constraint naming the old tables has been
            // removed. Every later call must therefore use the singular names; for example, the
            // index renames below pass table: "PackSpec", not "PackSpecs".
            migrationBuilder.RenameTable(
                name: "PackSpecs",
                newName: "PackSpec");

            migrationBuilder.RenameTable(
                name: "PackSpecProducts",
                newName: "PackSpecProduct");

            migrationBuilder.RenameTable(
                name: "PackSpecMaterials",
                newName: "PackSpecMaterial");

            // The indexes keep their columns and only change names, following the
            // IX_<table>_<column> pattern. For example, IX_PackSpecs_Code on the Code column
            // becomes IX_PackSpec_Code. The same applies to UpdatedAt, IsDeleted and
            // HandlingUnitTypeId on this table.
            migrationBuilder.RenameIndex(
                name: "IX_PackSpecs_UpdatedAt",
                table: "PackSpec",
                newName: "IX_PackSpec_UpdatedAt");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecs_IsDeleted",
                table: "PackSpec",
                newName: "IX_PackSpec_IsDeleted");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecs_HandlingUnitTypeId",
                table: "PackSpec",
                newName: "IX_PackSpec_HandlingUnitTypeId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecs_Code",
                table: "PackSpec",
                newName: "IX_PackSpec_Code");

            // All six PackSpecProduct indexes are renamed on the already-renamed table, so the
            // table argument is the singular name while the index name is still the plural one.
            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProducts_UpdatedAt",
                table: "PackSpecProduct",
                newName: "IX_PackSpecProduct_UpdatedAt");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProducts_TotalQuantityUOMId",
                table: "PackSpecProduct",
                newName: "IX_PackSpecProduct_TotalQuantityUOMId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProducts_QuantityUOMId",
                table: "PackSpecProduct",
                newName: "IX_PackSpecProduct_QuantityUOMId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProducts_ProductId",
                table: "PackSpecProduct",
                newName: "IX_PackSpecProduct_ProductId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProducts_PackSpecId",
                table: "PackSpecProduct",
                newName: "IX_PackSpecProduct_PackSpecId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProducts_IsDeleted",
                table: "PackSpecProduct",
                newName: "IX_PackSpecProduct_IsDeleted");

            // The seven PackSpecMaterial indexes follow the same rule; these include the two
            // separator columns, SeparatorProductId and SeparatorUOMId, alongside ProductId and
            // UOMId.
            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterials_UpdatedAt",
                table: "PackSpecMaterial",
                newName: "IX_PackSpecMaterial_UpdatedAt");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterials_UOMId",
                table: "PackSpecMaterial",
                newName: "IX_PackSpecMaterial_UOMId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterials_SeparatorUOMId",
                table: "PackSpecMaterial",
                newName: "IX_PackSpecMaterial_SeparatorUOMId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterials_SeparatorProductId",
                table: "PackSpecMaterial",
                newName: "IX_PackSpecMaterial_SeparatorProductId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterials_ProductId",
                table: "PackSpecMaterial",
                newName: "IX_PackSpecMaterial_ProductId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterials_PackSpecId",
                table: "PackSpecMaterial",
                newName: "IX_PackSpecMaterial_PackSpecId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterials_IsDeleted",
                table: "PackSpecMaterial",
                newName: "IX_PackSpecMaterial_IsDeleted");

            // The primary keys are re-added before any foreign key, because the keys created next
            // from PackSpecMaterial and PackSpecProduct point at PackSpec.Id and need it to be a
            // key first.
            migrationBuilder.AddPrimaryKey(
                name: "PK_PackSpec",
                table: "PackSpec",
                column: "Id");

            migrationBuilder.AddPrimaryKey(
                name: "PK_PackSpecProduct",
                table: "PackSpecProduct",
                column: "Id");

            migrationBuilder.AddPrimaryKey(
                name: "PK_PackSpecMaterial",
                table: "PackSpecMaterial",
                column: "Id");

            // No onDelete is given here, so the default referential action applies to every
            // recreated foreign key. Deleting a referenced HandlingUnitTypes, Products, UOM or
            // PackSpec row therefore does not cascade to the dependent rows.
            migrationBuilder.AddForeignKey(
                name: "FK_PackSpec_HandlingUnitTypes_HandlingUnitTypeId",
                table: "PackSpec",
                column: "HandlingUnitTypeId",
                principalTable: "HandlingUnitTypes",
                principalColumn: "Id");

            // The principal table is now the singular PackSpec, which exists only after the rename
            // above. Naming PackSpecs here would point at a table that no longer exists.
            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterial_PackSpec_PackSpecId",
                table: "PackSpecMaterial",
                column: "PackSpecId",
                principalTable: "PackSpec",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterial_Products_ProductId",
                table: "PackSpecMaterial",
                column: "ProductId",
                principalTable: "Products",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterial_Products_SeparatorProductId",
                table: "PackSpecMaterial",
                column: "SeparatorProductId",
                principalTable: "Products",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterial_UOM_SeparatorUOMId",
                table: "PackSpecMaterial",
                column: "SeparatorUOMId",
                principalTable: "UOM",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterial_UOM_UOMId",
                table: "PackSpecMaterial",
                column: "UOMId",
                principalTable: "UOM",
                principalColumn: "Id");

            // PackSpecProduct gets the same set of relationships it had before, except the one to
            // PackSpec is now built against the renamed table and its re-added primary key.
            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecProduct_PackSpec_PackSpecId",
                table: "PackSpecProduct",
                column: "PackSpecId",
                principalTable: "PackSpec",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecProduct_Products_ProductId",
                table: "PackSpecProduct",
                column: "ProductId",
                principalTable: "Products",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecProduct_UOM_QuantityUOMId",
                table: "PackSpecProduct",
                column: "QuantityUOMId",
                principalTable: "UOM",
                principalColumn: "Id");

            // This is the last of the ten foreign keys restored, matching one for one the ten
            // dropped at the start of the method.
            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecProduct_UOM_TotalQuantityUOMId",
                table: "PackSpecProduct",
                column: "TotalQuantityUOMId",
                principalTable: "UOM",
                principalColumn: "Id");
        }
    }
}
