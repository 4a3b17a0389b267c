/*
 * EF Core migration for AppDbContext that, when applied, gives every existing terminal the same
 * fixed terminal type through raw SQL.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250404150342_UpdateTerminalsTerminalType")]
    public partial class UpdateTerminalsTerminalType : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // With no WHERE clause, every Terminals row is overwritten, including rows that
            // already hold another type.
            migrationBuilder.Sql(@"UPDATE Terminals SET TerminalTypeId = '310D05B5-0217-45F5-BE41-1AD235537EA1'");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
