/*
 * Creates ProductPackagings, each optionally tied to a product, and ProductPackagingLines, each
 * optionally tied to one packaging and carrying a product, a unit and a required quantity. Up
 * creates the header table before the lines that reference it, each followed by an index on its
 * foreign-key column, and Down drops the lines first.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250618061458_CreateProductPackagingAndProductPackagingLine")]
public partial class CreateProductPackagingAndProductPackagingLine : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            name: "ProductPackagings",
            columns: table => new
            {
                Id = table.Column<Guid>(type: "TEXT", nullable: false),
                ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                Code = table.Column<string>(type: "TEXT", nullable: true),
                Description = table.Column<string>(type: "TEXT", nullable: true),
                CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_ProductPackagings", x => x.Id);
                // No delete action is given, so SQLite's default NO ACTION applies: where it
                // enforces foreign keys, a product that still has packagings cannot be deleted,
                // while a null ProductId always passes.
                table.ForeignKey(
                    name: "FK_ProductPackagings_Products_ProductId",
                    column: x => x.ProductId,
                    principalTable: "Products",
                    principalColumn: "Id");
            });

        // SQLite does not index a foreign-key column itself; this index lets it find a product's
        // packagings without scanning, including when it checks a product delete.
        migrationBuilder.CreateIndex(
            name: "IX_ProductPackagings_ProductId",
            table: "ProductPackagings",
            column: "ProductId");

        // On the lines, ProductId and UOMId are plain columns with neither foreign key nor index,
        // so only ProductPackagingId is checked against another table.
        migrationBuilder.CreateTable(
            name: "ProductPackagingLines",
            columns: table => new
            {
                Id = table.Column<Guid>(type: "TEXT", nullable: false),
                ProductPackagingId = table.Column<Guid>(type: "TEXT", nullable: true),
                ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                UOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                Quantity = table.Column<double>(type: "REAL", nullable: false),
                CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_ProductPackagingLines", x => x.Id);
                // Likewise declared without cascade, so a packaging that still has lines cannot be
                // deleted where foreign keys are enforced.
                table.ForeignKey(
                    name: "FK_ProductPackagingLines_ProductPackagings_ProductPackagingId",
                    column: x => x.ProductPackagingId,
                    principalTable: "ProductPackagings",
                    principalColumn: "Id");
            });

        migrationBuilder.CreateIndex(
            name: "IX_ProductPackagingLines_ProductPackagingId",
            table: "ProductPackagingLines",
            column: "ProductPackagingId");
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Lines go first because they reference ProductPackagings; SQLite's implicit delete on
        // DROP TABLE checks foreign keys and would otherwise meet those references.
        migrationBuilder.DropTable(
            name: "ProductPackagingLines");

        migrationBuilder.DropTable(
            name: "ProductPackagings");
    }
}
