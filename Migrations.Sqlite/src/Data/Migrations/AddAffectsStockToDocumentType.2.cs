using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddAffectsStockToDocumentType : Migration
    {
        public AddAffectsStockToDocumentType()
        {
        }
    }
}
