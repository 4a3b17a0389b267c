/*
 * Creates the PackSpecOperationTypes table on upgrade and drops it, with its rows, on downgrade.
 * Each row pairs a PackSpecId with an OperationTypeCode string; neither has a foreign key or
 * index, so the database does not check the id and a lookup by it scans the table.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250617105758_CreatePackSpecOperationType")]
    public partial class CreatePackSpecOperationType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both link columns are nullable, so only Id and the audit fields CreatedAt, UpdatedAt
            // and IsDeleted must be given; nothing stops the same pair appearing twice.
            migrationBuilder.CreateTable(
                name: "PackSpecOperationTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    PackSpecId = table.Column<Guid>(type: "TEXT", nullable: true),
                    OperationTypeCode = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PackSpecOperationTypes", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "PackSpecOperationTypes");
        }
    }
}
