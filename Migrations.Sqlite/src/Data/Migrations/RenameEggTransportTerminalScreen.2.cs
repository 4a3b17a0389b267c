using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations;


public partial class RenameEggTransportTerminalScreen: Migration {

    public RenameEggTransportTerminalScreen(){
        
    }
}
