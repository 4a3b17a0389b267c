using Migrations.Sqlite.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(Shared.Data.DbContexts.AppDbContext))]
    [Migration("20250616151654_AddConfirmedDocumentStatus")]
    /// <inheritdoc />
    public partial class AddConfirmedDocumentStatus : Migration
    {
    }
}
