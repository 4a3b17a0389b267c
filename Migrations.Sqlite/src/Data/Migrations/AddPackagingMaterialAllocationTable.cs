/*
 * Renames the three pack-spec tables to plural names and adds a PackagingMaterialAllocations table
 * that links products, units of measure, pack specs, documents, lots, locations and handling
 * units. Up runs in a fixed order. It drops every foreign key and primary key on the old tables,
 * renames the tables and their indexes, and restores the primary keys. It then builds the new
 * table with its keys and indexes and puts back the ten pack-spec foreign keys under names that
 * match the new table names. The attributes bind the migration to AppDbContext, and EF Core uses
 * its ID string to order it among the other migrations and to record it once applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Shared.Data.DbContexts.AppDbContext))]
    [Migration("20250429134257_AddPackagingMaterialAllocationTable")]
    public partial class AddPackagingMaterialAllocationTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Foreign keys are dropped by their old names before anything is renamed. Once
            // RenameTable has run, these names no longer match the tables, and later calls refer
            // to constraints only by the new names.
            migrationBuilder.DropForeignKey(
                name: "FK_PackSpec_HandlingUnitTypes_HandlingUnitTypeId",
                table: "PackSpec");

            // PackSpecMaterial has five outgoing keys: one to PackSpec, two to Products (ProductId
            // and SeparatorProductId) and two to UOM. All five come back later against
            // PackSpecMaterials.
            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterial_PackSpec_PackSpecId",
                table: "PackSpecMaterial");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterial_Products_ProductId",
                table: "PackSpecMaterial");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterial_Products_SeparatorProductId",
                table: "PackSpecMaterial");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterial_UOM_SeparatorUOMId",
                table: "PackSpecMaterial");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecMaterial_UOM_UOMId",
                table: "PackSpecMaterial");

            // PackSpecProduct loses its four keys here. They point to PackSpec, Products and two
            // separate UOM columns, QuantityUOMId and TotalQuantityUOMId.
            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecProduct_PackSpec_PackSpecId",
                table: "PackSpecProduct");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecProduct_Products_ProductId",
                table: "PackSpecProduct");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecProduct_UOM_QuantityUOMId",
                table: "PackSpecProduct");

            migrationBuilder.DropForeignKey(
                name: "FK_PackSpecProduct_UOM_TotalQuantityUOMId",
                table: "PackSpecProduct");

            // Primary keys are removed only after every foreign key above is gone. Among those
            // foreign keys, two referenced PackSpec's key.
            migrationBuilder.DropPrimaryKey(
                name: "PK_PackSpecProduct",
                table: "PackSpecProduct");

            migrationBuilder.DropPrimaryKey(
                name: "PK_PackSpecMaterial",
                table: "PackSpecMaterial");

            // PK_PackSpec goes last because both child tables' keys to it were removed first.
            migrationBuilder.DropPrimaryKey(
                name: "PK_PackSpec",
                table: "PackSpec");

            // On SQLite, EF Core handles key and foreign-key changes by rebuilding the table, so
            // the drops, renames and re-adds in this method end up as table rebuilds rather than
            // single ALTER statements.
            migrationBuilder.RenameTable(
                name: "PackSpecProduct",
                newName: "PackSpecProducts");

            migrationBuilder.RenameTable(
                name: "PackSpecMaterial",
                newName: "PackSpecMaterials");

            // PackSpecs must exist under its new name before CreateTable runs, because the new
            // table's foreign keys name PackSpecs and PackSpecMaterials as principals.
            migrationBuilder.RenameTable(
                name: "PackSpec",
                newName: "PackSpecs");

            // Only index names change here. The indexed columns and any uniqueness stay as they
            // were, so queries see no difference.
            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProduct_UpdatedAt",
                table: "PackSpecProducts",
                newName: "IX_PackSpecProducts_UpdatedAt");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProduct_TotalQuantityUOMId",
                table: "PackSpecProducts",
                newName: "IX_PackSpecProducts_TotalQuantityUOMId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProduct_QuantityUOMId",
                table: "PackSpecProducts",
                newName: "IX_PackSpecProducts_QuantityUOMId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProduct_ProductId",
                table: "PackSpecProducts",
                newName: "IX_PackSpecProducts_ProductId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProduct_PackSpecId",
                table: "PackSpecProducts",
                newName: "IX_PackSpecProducts_PackSpecId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecProduct_IsDeleted",
                table: "PackSpecProducts",
                newName: "IX_PackSpecProducts_IsDeleted");

            // The PackSpecMaterials indexes follow the same pattern: one per foreign-key column,
            // plus IsDeleted and UpdatedAt.
            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterial_UpdatedAt",
                table: "PackSpecMaterials",
                newName: "IX_PackSpecMaterials_UpdatedAt");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterial_UOMId",
                table: "PackSpecMaterials",
                newName: "IX_PackSpecMaterials_UOMId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterial_SeparatorUOMId",
                table: "PackSpecMaterials",
                newName: "IX_PackSpecMaterials_SeparatorUOMId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterial_SeparatorProductId",
                table: "PackSpecMaterials",
                newName: "IX_PackSpecMaterials_SeparatorProductId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterial_ProductId",
                table: "PackSpecMaterials",
                newName: "IX_PackSpecMaterials_ProductId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterial_PackSpecId",
                table: "PackSpecMaterials",
                newName: "IX_PackSpecMaterials_PackSpecId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpecMaterial_IsDeleted",
                table: "PackSpecMaterials",
                newName: "IX_PackSpecMaterials_IsDeleted");

            // PackSpecs keeps its Code, HandlingUnitTypeId, IsDeleted and UpdatedAt indexes. This
            // call only swaps the table part of each name.
            migrationBuilder.RenameIndex(
                name: "IX_PackSpec_UpdatedAt",
                table: "PackSpecs",
                newName: "IX_PackSpecs_UpdatedAt");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpec_IsDeleted",
                table: "PackSpecs",
                newName: "IX_PackSpecs_IsDeleted");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpec_HandlingUnitTypeId",
                table: "PackSpecs",
                newName: "IX_PackSpecs_HandlingUnitTypeId");

            migrationBuilder.RenameIndex(
                name: "IX_PackSpec_Code",
                table: "PackSpecs",
                newName: "IX_PackSpecs_Code");

            // Each primary key is restored on the same Id column, now named for the plural table,
            // so existing rows keep their identities.
            migrationBuilder.AddPrimaryKey(
                name: "PK_PackSpecProducts",
                table: "PackSpecProducts",
                column: "Id");

            migrationBuilder.AddPrimaryKey(
                name: "PK_PackSpecMaterials",
                table: "PackSpecMaterials",
                column: "Id");

            migrationBuilder.AddPrimaryKey(
                name: "PK_PackSpecs",
                table: "PackSpecs",
                column: "Id");

            // Guids and DateTimes are stored as SQLite TEXT, doubles as REAL and the bool as
            // INTEGER. ProductCode and QuantityUOM are plain text kept beside ProductId and UOMId,
            // and no constraint keeps them in step with those IDs. DocumentLineId and
            // TransactionId get no foreign key, so any Guid or null is accepted there.
            migrationBuilder.CreateTable(
                name: "PackagingMaterialAllocations",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    OriginLocationId = table.Column<Guid>(type: "TEXT", nullable: true),
                    OriginHandlingUnitId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DestinationLocationId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DestinationHandlingUnitId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ProductCode = table.Column<string>(type: "TEXT", nullable: false),
                    UOMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    QuantityUOM = table.Column<string>(type: "TEXT", nullable: false),
                    PackageQuantity = table.Column<double>(type: "REAL", nullable: false),
                    Quantity = table.Column<double>(type: "REAL", nullable: false),
                    TotalQuantity = table.Column<double>(type: "REAL", nullable: false),
                    DocumentId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DocumentNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    DocumentLineId = table.Column<Guid>(type: "TEXT", nullable: true),
                    PackSpecId = table.Column<Guid>(type: "TEXT", nullable: false),
                    PackSpecMaterialId = table.Column<Guid>(type: "TEXT", nullable: true),
                    LotId = table.Column<Guid>(type: "TEXT", nullable: true),
                    TransactionId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the only key column, so each allocation row is identified on its own
                    // rather than by its links.
                    table.PrimaryKey("PK_PackagingMaterialAllocations", x => x.Id);
                    // DocumentId is nullable, so an allocation can exist without a document. A
                    // null value skips the check against Documents.
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_Documents_DocumentId",
                        column: x => x.DocumentId,
                        principalTable: "Documents",
                        principalColumn: "Id");
                    // Origin and destination each have a handling-unit column and a location
                    // column, all four nullable. A row may fill any mix of them, including none,
                    // because null values are never checked against their principal tables.
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_HandlingUnits_DestinationHandlingUnitId",
                        column: x => x.DestinationHandlingUnitId,
                        principalTable: "HandlingUnits",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_HandlingUnits_OriginHandlingUnitId",
                        column: x => x.OriginHandlingUnitId,
                        principalTable: "HandlingUnits",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_Locations_DestinationLocationId",
                        column: x => x.DestinationLocationId,
                        principalTable: "Locations",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_Locations_OriginLocationId",
                        column: x => x.OriginLocationId,
                        principalTable: "Locations",
                        principalColumn: "Id");
                    // LotId is optional. When set, it must match an existing row in Lots.
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_Lots_LotId",
                        column: x => x.LotId,
                        principalTable: "Lots",
                        principalColumn: "Id");
                    // PackSpecMaterialId is nullable while PackSpecId below is required. An
                    // allocation therefore always names a pack spec but only sometimes one of its
                    // material lines, and nothing here forces that material to belong to the same
                    // pack spec.
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_PackSpecMaterials_PackSpecMaterialId",
                        column: x => x.PackSpecMaterialId,
                        principalTable: "PackSpecMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_PackSpecs_PackSpecId",
                        column: x => x.PackSpecId,
                        principalTable: "PackSpecs",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_Products_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                    // This is the only key in the table with a delete action. Deleting a UOM row
                    // that an allocation uses also deletes that allocation. The other keys leave
                    // onDelete at its default of NoAction, so deleting a referenced Product,
                    // PackSpec or Location is refused while foreign-key enforcement is on.
                    table.ForeignKey(
                        name: "FK_PackagingMaterialAllocations_UOM_UOMId",
                        column: x => x.UOMId,
                        principalTable: "UOM",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Every foreign-key column of the new table gets its own single-column index, which
            // speeds joins and the reference checks made when principal rows are deleted.
            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_DestinationHandlingUnitId",
                table: "PackagingMaterialAllocations",
                column: "DestinationHandlingUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_DestinationLocationId",
                table: "PackagingMaterialAllocations",
                column: "DestinationLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_DocumentId",
                table: "PackagingMaterialAllocations",
                column: "DocumentId");

            // IsDeleted and UpdatedAt are indexed as on the renamed tables, which supports
            // filtering out soft-deleted rows and looking up rows by change time.
            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_IsDeleted",
                table: "PackagingMaterialAllocations",
                column: "IsDeleted");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_LotId",
                table: "PackagingMaterialAllocations",
                column: "LotId");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_OriginHandlingUnitId",
                table: "PackagingMaterialAllocations",
                column: "OriginHandlingUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_OriginLocationId",
                table: "PackagingMaterialAllocations",
                column: "OriginLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_PackSpecId",
                table: "PackagingMaterialAllocations",
                column: "PackSpecId");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_PackSpecMaterialId",
                table: "PackagingMaterialAllocations",
                column: "PackSpecMaterialId");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_ProductId",
                table: "PackagingMaterialAllocations",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_UOMId",
                table: "PackagingMaterialAllocations",
                column: "UOMId");

            migrationBuilder.CreateIndex(
                name: "IX_PackagingMaterialAllocations_UpdatedAt",
                table: "PackagingMaterialAllocations",
                column: "UpdatedAt");

            // The ten foreign keys dropped at the start are re-added with the same column and
            // principal pairs but plural names. These run last because their principal tables,
            // such as PackSpecs, only carry their new names and restored primary keys from this
            // point.
            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterials_PackSpecs_PackSpecId",
                table: "PackSpecMaterials",
                column: "PackSpecId",
                principalTable: "PackSpecs",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterials_Products_ProductId",
                table: "PackSpecMaterials",
                column: "ProductId",
                principalTable: "Products",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterials_Products_SeparatorProductId",
                table: "PackSpecMaterials",
                column: "SeparatorProductId",
                principalTable: "Products",
                principalColumn: "Id");

            // The separator columns get their own keys to UOM and, above, to Products. A separator
            // row is checked against the same tables as the main product and unit.
            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterials_UOM_SeparatorUOMId",
                table: "PackSpecMaterials",
                column: "SeparatorUOMId",
                principalTable: "UOM",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecMaterials_UOM_UOMId",
                table: "PackSpecMaterials",
                column: "UOMId",
                principalTable: "UOM",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecProducts_PackSpecs_PackSpecId",
                table: "PackSpecProducts",
                column: "PackSpecId",
                principalTable: "PackSpecs",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecProducts_Products_ProductId",
                table: "PackSpecProducts",
                column: "ProductId",
                principalTable: "Products",
                principalColumn: "Id");

            // PackSpecProducts has two independent UOM references. Each is validated on its own,
            // so the quantity and total quantity may use different units.
            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecProducts_UOM_QuantityUOMId",
                table: "PackSpecProducts",
                column: "QuantityUOMId",
                principalTable: "UOM",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecProducts_UOM_TotalQuantityUOMId",
                table: "PackSpecProducts",
                column: "TotalQuantityUOMId",
                principalTable: "UOM",
                principalColumn: "Id");

            // PackSpecs gets back its key to HandlingUnitTypes. Like the other re-added keys it
            // sets no delete action, so deleting a handling unit type that a pack spec uses is
            // refused.
            migrationBuilder.AddForeignKey(
                name: "FK_PackSpecs_HandlingUnitTypes_HandlingUnitTypeId",
                table: "PackSpecs",
                column: "HandlingUnitTypeId",
                principalTable: "HandlingUnitTypes",
                principalColumn: "Id");
        }
    }
}
