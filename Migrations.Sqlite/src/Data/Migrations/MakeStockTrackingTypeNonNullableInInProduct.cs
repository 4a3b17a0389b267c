/*
 * Makes Products.StockTrackingTypeId required and switches its foreign key to cascade on delete.
 * Down makes the column nullable again and re-adds the key with no delete action. Both directions
 * drop the foreign key before altering the column and re-add it afterwards under the same name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250506111506_MakeStockTrackingTypeNonNullableInInProduct")]
    public partial class MakeStockTrackingTypeNonNullableInInProduct : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The constraint is removed first so the column change runs without it in place.
            migrationBuilder.DropForeignKey(
                name: "FK_Products_StockTrackingTypes_StockTrackingTypeId",
                table: "Products");

            // A product left without a type by UpdateProductsStockTrackingType gets "none".
            migrationBuilder.AlterColumn<Guid>(
                name: "StockTrackingTypeId",
                table: "Products",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("b850ab42-e99c-4a5b-b5a5-6b9d330d085b"),
                oldClrType: typeof(Guid),
                oldType: "TEXT",
                oldNullable: true);

            // With cascade, deleting a stock tracking type also deletes every product that
            // references it.
            migrationBuilder.AddForeignKey(
                name: "FK_Products_StockTrackingTypes_StockTrackingTypeId",
                table: "Products",
                column: "StockTrackingTypeId",
                principalTable: "StockTrackingTypes",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Uses the same drop, alter and re-add order as Up.
            migrationBuilder.DropForeignKey(
                name: "FK_Products_StockTrackingTypes_StockTrackingTypeId",
                table: "Products");

            // No defaultValue is passed here, so the column loses the default that Up set.
            migrationBuilder.AlterColumn<Guid>(
                name: "StockTrackingTypeId",
                table: "Products",
                type: "TEXT",
                nullable: true,
                oldClrType: typeof(Guid),
                oldType: "TEXT");

            // Without onDelete, EF Core uses ReferentialAction.NoAction, so deleting a referenced
            // stock tracking type no longer cascades to its products.
            migrationBuilder.AddForeignKey(
                name: "FK_Products_StockTrackingTypes_StockTrackingTypeId",
                table: "Products",
                column: "StockTrackingTypeId",
                principalTable: "StockTrackingTypes",
                principalColumn: "Id");
        }
    }
}
