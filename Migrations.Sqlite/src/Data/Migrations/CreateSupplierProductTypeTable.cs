/*
 * Creates the SupplierProductTypes table in SQLite when applied and drops it when reverted. Each
 * row can point to a supplier and a product type, and carries audit columns plus a soft-delete
 * flag.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Shared.Data;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250516011507_CreateSupplierProductTypeTable")]
    public partial class CreateSupplierProductTypeTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite has no native Guid, DateTime or bool types, so Guids and timestamps are
            // stored as TEXT and the IsDeleted flag as INTEGER.
            migrationBuilder.CreateTable(
                name: "SupplierProductTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    SupplierId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SupplierProductTypes", x => x.Id);
                    // SupplierId is nullable, so a row may have no supplier. No onDelete is given,
                    // so the migration builder's NoAction default applies when a supplier is
                    // deleted.
                    table.ForeignKey(
                        name: "FK_SupplierProductTypes_Suppliers_SupplierId",
                        column: x => x.SupplierId,
                        principalTable: "Suppliers",
                        principalColumn: "Id");
                });

            // Indexes the foreign key column so lookups by supplier don't scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_SupplierProductTypes_SupplierId",
                table: "SupplierProductTypes",
                column: "SupplierId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its index and foreign key, so Down needs no separate
            // steps for them.
            migrationBuilder.DropTable(
                name: "SupplierProductTypes");
        }
    }
}
