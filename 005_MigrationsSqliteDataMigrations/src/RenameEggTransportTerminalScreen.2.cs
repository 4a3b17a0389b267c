using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations;


[Migration(("20250506153752_RenameEggTransportTerminalScreen"))]
[DbContext(typeof(AppDbContext))]
public partial class RenameEggTransportTerminalScreen: Migration {

    public RenameEggTransportTerminalScreen(){
        
    }
}
