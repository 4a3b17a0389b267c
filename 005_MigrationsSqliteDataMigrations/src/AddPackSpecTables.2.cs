using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(Shared.Data.DbContexts.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20250424151015_AddPackSpecTables")]
    public partial class AddPackSpecTables : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
