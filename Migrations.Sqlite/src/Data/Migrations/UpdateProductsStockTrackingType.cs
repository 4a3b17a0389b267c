/*
 * Entity Framework Core migration that sets every product's stock tracking type id from its
 * product type's code, using raw SQL against the Products and ProductTypes tables.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250506111005_UpdateProductsStockTrackingType")]
    public partial class UpdateProductsStockTrackingType : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A correlated subquery runs for each product. The three egg type codes map to the
            // first id and every other code to the second. A product whose ProductTypeId matches
            // no ProductTypes row gets NULL.
            migrationBuilder.Sql(@"
                UPDATE Products
                SET StockTrackingTypeId = (
                    SELECT 
                        CASE 
                            WHEN ProductTypes.Code in ('rawegg', 'gradedegg', 'packagedegg') THEN '7F162576-0291-499B-B893-C90D45C52B16'
                            ELSE 'B850AB42-E99C-4A5B-B5A5-6B9D330D085B'
                        END
                    FROM ProductTypes
                    WHERE ProductTypes.Id = Products.ProductTypeId
                )
            ");
        }

        /// <summary>
        /// Rolling back leaves the reassigned StockTrackingTypeId values in place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
