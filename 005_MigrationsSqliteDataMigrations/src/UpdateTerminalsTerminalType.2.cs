using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250404150342_UpdateTerminalsTerminalType")]
    /// <inheritdoc />
    public partial class UpdateTerminalsTerminalType : Migration
    {
    }
}
