namespace Migrations.Sqlite.Data.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Shared.Data.DbContexts.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250401101227_RenameAlowEditToAllowEditInDocumentTypeDocumentStatusMapping")]
    public partial class RenameAlowEditToAllowEditInDocumentTypeDocumentStatusMapping : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
