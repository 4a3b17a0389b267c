/*
 * Recomputes the stock movement type of every packaging material allocation from the type code of
 * its linked document. This is a one-way data update, and Down leaves the values as they are.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250530040006_UpdatePackagingMaterialAllocationStockMovementType")]
    public partial class UpdatePackagingMaterialAllocationStockMovementType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The UPDATE has no WHERE clause, so it rewrites every row. For each row, a subquery
            // looks up the row's document. A code of 'GT' gives 'Transfer', and any other code
            // gives 'UsePackaging'. A row with no matching document gets NULL.
            migrationBuilder.Sql(@"
                UPDATE PackagingMaterialAllocations
                SET StockMovementType = (
                    SELECT 
                        CASE 
                            WHEN Documents.DocumentTypeCode = 'GT' THEN 'Transfer'
                            ELSE 'UsePackaging'
                        END
                    FROM Documents
                    WHERE Documents.Id = PackagingMaterialAllocations.DocumentId
                )
            ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // No need to revert this migration as it's a data update
        }
    }
}
