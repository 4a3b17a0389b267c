/*
 * Creates the StockTrackingTypes lookup table, seeds it, and links Products to it through a new
 * nullable StockTrackingTypeId column with an index and a foreign key. Up creates and fills the
 * referenced table before adding the column and constraint that point at it, and Down removes them
 * in exactly the reverse order.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddStockTrackingTypeToProduct : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "StockTrackingTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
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
                    // Only Id is keyed; nothing here makes Code unique, so two tracking types may
                    // share a code.
                    table.PrimaryKey("PK_StockTrackingTypes", x => x.Id);
                });

            // Two rows, coded lot and none, with DateTime.MinValue for both audit dates and no
            // creating or updating user.
            migrationBuilder.InsertData(
                table: "StockTrackingTypes",
                columns: new[] { "Id", "Code", "Description", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[,]
                {
                    { new Guid("7f162576-0291-499b-b893-c90d45c52b16"), "lot", "Por Lote", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("b850ab42-e99c-4a5b-b5a5-6b9d330d085b"), "none", "Sem Rastreio", DateTime.MinValue, null, DateTime.MinValue, null, false }
                });

            // Filled by UpdateProductsStockTrackingType, then made required.
            migrationBuilder.AddColumn<Guid>(
                name: "StockTrackingTypeId",
                table: "Products",
                type: "TEXT",
                nullable: true);

            // SQLite does not index a foreign-key column on its own; this index lets it find
            // products by tracking type, including when it checks a delete from
            // StockTrackingTypes.
            migrationBuilder.CreateIndex(
                name: "IX_Products_StockTrackingTypeId",
                table: "Products",
                column: "StockTrackingTypeId");

            // SQLite's ALTER TABLE cannot add a constraint to an existing column, so EF Core's
            // SQLite provider carries this out by rebuilding Products; a null id passes the check,
            // so every existing row survives the rebuild.
            migrationBuilder.AddForeignKey(
                name: "FK_Products_StockTrackingTypes_StockTrackingTypeId",
                table: "Products",
                column: "StockTrackingTypeId",
                principalTable: "StockTrackingTypes",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint goes first, so nothing in Products references StockTrackingTypes by
            // the time that table is dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_Products_StockTrackingTypes_StockTrackingTypeId",
                table: "Products");

            // SQLite refuses to drop a column that an index still covers, so the index is removed
            // before the column.
            migrationBuilder.DropIndex(
                name: "IX_Products_StockTrackingTypeId",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "StockTrackingTypeId",
                table: "Products");

            // Dropping the table also discards its two seeded rows; a new Up inserts them again.
            migrationBuilder.DropTable(
                name: "StockTrackingTypes");
        }
    }
}
