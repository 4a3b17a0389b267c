/*
 * Creates the PackSpec header table and its two child tables, PackSpecMaterial and
 * PackSpecProduct, then indexes them, and Down removes all three. Each table has a Guid Id key
 * stored as TEXT and the same audit and soft-delete columns: CreatedAt, CreatedByUserId,
 * UpdatedAt, UpdatedByUserId and IsDeleted. Every link column, PackSpecId included, is nullable,
 * so the schema accepts a child row that belongs to no pack spec, product or unit of measure.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250424151015_AddPackSpecTables")]
    public partial class AddPackSpecTables : Migration
    {
        /// <summary>
        /// Up creates PackSpec before the child tables because their foreign keys name it as
        /// principal table, and creates every index last, once all three tables exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Code, Description and HandlingUnitTypeId are all nullable, so a pack spec row needs
            // nothing but its Id, timestamps and IsDeleted flag.
            migrationBuilder.CreateTable(
                name: "PackSpec",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    HandlingUnitTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key name PK_PackSpec is what any later step that drops or renames this
                    // key has to use.
                    table.PrimaryKey("PK_PackSpec", x => x.Id);
                    // Without onDelete this link takes no action on delete: while SQLite enforces
                    // foreign keys, deleting a handling unit type that a pack spec still points at
                    // fails instead of clearing or removing the pack spec.
                    table.ForeignKey(
                        name: "FK_PackSpec_HandlingUnitTypes_HandlingUnitTypeId",
                        column: x => x.HandlingUnitTypeId,
                        principalTable: "HandlingUnitTypes",
                        principalColumn: "Id");
                });

            // Besides its main ProductId, UOMId and Quantity, a material row holds a second set
            // prefixed Separator. Both quantities are non-null REAL, so a row with no separator
            // product still stores a number, and LevelNumber is a non-null integer whose range the
            // schema does not check.
            migrationBuilder.CreateTable(
                name: "PackSpecMaterial",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    PackSpecId = table.Column<Guid>(type: "TEXT", nullable: true),
                    LevelNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Quantity = table.Column<double>(type: "REAL", nullable: false),
                    SeparatorProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SeparatorUOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SeparatorQuantity = table.Column<double>(type: "REAL", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PackSpecMaterial", x => x.Id);
                    // Also no action on delete, so a pack spec that still has material rows cannot
                    // be deleted while foreign keys are enforced; PackSpecProduct has the same
                    // link below.
                    table.ForeignKey(
                        name: "FK_PackSpecMaterial_PackSpec_PackSpecId",
                        column: x => x.PackSpecId,
                        principalTable: "PackSpec",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecMaterial_Products_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                    // Products is referenced twice, by ProductId and SeparatorProductId, so each
                    // reference is its own constraint with its own name; the two UOM links below
                    // follow the same pattern.
                    table.ForeignKey(
                        name: "FK_PackSpecMaterial_Products_SeparatorProductId",
                        column: x => x.SeparatorProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecMaterial_UOM_SeparatorUOMId",
                        column: x => x.SeparatorUOMId,
                        principalTable: "UOM",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecMaterial_UOM_UOMId",
                        column: x => x.UOMId,
                        principalTable: "UOM",
                        principalColumn: "Id");
                });

            // A product row pairs Quantity with QuantityUOMId and TotalQuantity with
            // TotalQuantityUOMId. Nothing in the schema ties the two numbers or the two units
            // together, so any relation between them has to be kept by the code that writes them.
            migrationBuilder.CreateTable(
                name: "PackSpecProduct",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    PackSpecId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Quantity = table.Column<double>(type: "REAL", nullable: false),
                    QuantityUOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    TotalQuantity = table.Column<double>(type: "REAL", nullable: false),
                    TotalQuantityUOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PackSpecProduct", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PackSpecProduct_PackSpec_PackSpecId",
                        column: x => x.PackSpecId,
                        principalTable: "PackSpec",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecProduct_Products_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecProduct_UOM_QuantityUOMId",
                        column: x => x.QuantityUOMId,
                        principalTable: "UOM",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecProduct_UOM_TotalQuantityUOMId",
                        column: x => x.TotalQuantityUOMId,
                        principalTable: "UOM",
                        principalColumn: "Id");
                });

            // A plain index, not a unique one: two pack specs, or a live and a soft-deleted one,
            // may share a Code.
            migrationBuilder.CreateIndex(
                name: "IX_PackSpec_Code",
                table: "PackSpec",
                column: "Code");

            // SQLite does not index foreign key columns on its own. This index and the one on each
            // other link column keep joins on the link, and the checks SQLite runs when a
            // referenced row is deleted, from scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_PackSpec_HandlingUnitTypeId",
                table: "PackSpec",
                column: "HandlingUnitTypeId");

            // IsDeleted and UpdatedAt are indexed on all three tables, serving filters that hide
            // soft-deleted rows and range queries on UpdatedAt.
            migrationBuilder.CreateIndex(
                name: "IX_PackSpec_IsDeleted",
                table: "PackSpec",
                column: "IsDeleted");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpec_UpdatedAt",
                table: "PackSpec",
                column: "UpdatedAt");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecMaterial_IsDeleted",
                table: "PackSpecMaterial",
                column: "IsDeleted");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecMaterial_PackSpecId",
                table: "PackSpecMaterial",
                column: "PackSpecId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecMaterial_ProductId",
                table: "PackSpecMaterial",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecMaterial_SeparatorProductId",
                table: "PackSpecMaterial",
                column: "SeparatorProductId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecMaterial_SeparatorUOMId",
                table: "PackSpecMaterial",
                column: "SeparatorUOMId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecMaterial_UOMId",
                table: "PackSpecMaterial",
                column: "UOMId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecMaterial_UpdatedAt",
                table: "PackSpecMaterial",
                column: "UpdatedAt");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecProduct_IsDeleted",
                table: "PackSpecProduct",
                column: "IsDeleted");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecProduct_PackSpecId",
                table: "PackSpecProduct",
                column: "PackSpecId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecProduct_ProductId",
                table: "PackSpecProduct",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecProduct_QuantityUOMId",
                table: "PackSpecProduct",
                column: "QuantityUOMId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecProduct_TotalQuantityUOMId",
                table: "PackSpecProduct",
                column: "TotalQuantityUOMId");

            // Down drops no index by name, since dropping a table in SQLite also drops every index
            // on it.
            migrationBuilder.CreateIndex(
                name: "IX_PackSpecProduct_UpdatedAt",
                table: "PackSpecProduct",
                column: "UpdatedAt");
        }

        /// <summary>
        /// Reverses Up in dependency order: both child tables go first, because their foreign keys
        /// still point at PackSpec.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The two child tables do not reference each other, so their drop order does not
            // matter.
            migrationBuilder.DropTable("PackSpecMaterial");

            migrationBuilder.DropTable("PackSpecProduct");

            // Dropped last, once no table created by Up refers to it any more.
            migrationBuilder.DropTable("PackSpec");
        }
    }
}
