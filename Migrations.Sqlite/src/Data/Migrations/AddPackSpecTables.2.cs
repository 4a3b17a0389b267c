using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    public partial class AddPackSpecTables : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
