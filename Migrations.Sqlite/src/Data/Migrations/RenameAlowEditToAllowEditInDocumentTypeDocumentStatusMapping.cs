namespace Migrations.Sqlite.Data.Migrations
{
    public partial class RenameAlowEditToAllowEditInDocumentTypeDocumentStatusMapping : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
