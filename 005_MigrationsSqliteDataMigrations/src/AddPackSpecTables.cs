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
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable("PackSpecMaterial");

            migrationBuilder.DropTable("PackSpecProduct");

            migrationBuilder.DropTable("PackSpec");
        }
    }
}
