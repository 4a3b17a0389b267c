#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Migrations.Sqlite.Data.Migrations;

public partial class UpdateEggProductionSystemNames : Microsoft.EntityFrameworkCore.Migrations.Migration
{
    #region UpdateEggProductionSystemNames

    public UpdateEggProductionSystemNames() : base()
    {
    }

    #endregion UpdateEggProductionSystemNames
}
