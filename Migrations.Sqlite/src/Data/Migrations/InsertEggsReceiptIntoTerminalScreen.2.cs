#nullable disable

using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Shared.Data.DbContexts;
using Shared.Data.Enums;
using Shared.Data.Models;

namespace Migrations.Sqlite.Data.Migrations;
public partial class InsertEggsReceiptIntoTerminalScreen : Migration
{
}
