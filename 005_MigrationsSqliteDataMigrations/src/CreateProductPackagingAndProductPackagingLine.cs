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
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropTable(
            name: "ProductPackagingLines");

        migrationBuilder.DropTable(
            name: "ProductPackagings");
    }
}
