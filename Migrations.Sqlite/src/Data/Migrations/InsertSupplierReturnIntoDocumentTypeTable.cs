#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Sqlite.Data.Migrations;

/// <inheritdoc />
public partial class InsertSupplierReturnIntoDocumentTypeTable : Migration
{
}
