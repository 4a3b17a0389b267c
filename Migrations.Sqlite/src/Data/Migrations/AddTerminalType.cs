/*
 * Creates the TerminalTypes lookup table with one seeded row, makes its Code unique and adds a
 * nullable TerminalTypeId column to Terminals. No foreign key or index ties the new column to
 * TerminalTypes, so the database accepts any value there. Down drops the column before the table,
 * the reverse of Up.
 */
namespace Migrations.Sqlite.Data.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Shared.Data.DbContexts;

    [DbContext(typeof(AppDbContext))]
    [Migration("20250404145826_AddTerminalType")]
    public partial class AddTerminalType: Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "TerminalTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TerminalTypes", x => x.Id);
                });

            // Single-row InsertData takes a flat array matched to the columns by position, so the
            // seeded type gets code terminal, DateTime.MinValue for both audit dates and no
            // creating or updating user.
            migrationBuilder.InsertData(
                table: "TerminalTypes",
                columns: new[] { "Id", "Code", "Name", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[] { new Guid("310d05b5-0217-45f5-be41-1ad235537ea1"), "terminal", "Terminal", DateTime.MinValue, null, DateTime.MinValue, null, false });

            // A second row with code terminal would fail to insert; SQLite treats NULLs as
            // distinct in a unique index, so several rows may still have a null Code.
            migrationBuilder.CreateIndex(
                name: "IX_TerminalTypes_Code",
                table: "TerminalTypes",
                column: "Code",
                unique: true);

            // UpdateTerminalsTerminalType gives every existing terminal the type above.
            migrationBuilder.AddColumn<Guid>(
                name: "TerminalTypeId",
                table: "Terminals",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "TerminalTypeId",
                table: "Terminals");

            // Dropping the table also removes its unique index and the seeded row.
            migrationBuilder.DropTable(
                name: "TerminalTypes");
        }
    }
}
