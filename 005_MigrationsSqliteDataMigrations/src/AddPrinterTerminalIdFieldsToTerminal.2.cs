using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250409103443_AddPrinterTerminalIdFieldsToTerminal")]
    public partial class AddPrinterTerminalIdFieldsToTerminal : Migration
    {
    }
}
