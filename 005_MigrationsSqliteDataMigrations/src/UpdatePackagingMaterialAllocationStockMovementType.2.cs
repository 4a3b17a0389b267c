using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(Shared.Data.DbContexts.AppDbContext))]
    [Migration("20250530040006_UpdatePackagingMaterialAllocationStockMovementType")]
    public partial class UpdatePackagingMaterialAllocationStockMovementType : Migration
    {
    }
}
