/*
 * Adds a required boolean stock flag to the DocumentTypes table and fills it for eleven seeded
 * rows, picked by their fixed Guid keys. Up first creates the column, so every existing row starts
 * as false, and only then writes each seeded row's value, nine of them true and two false. Down
 * removes the column and with it every value set here.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250526110650_AddAffectsStockToDocumentType")]
    public partial class AddAffectsStockToDocumentType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite has no separate boolean type, so the flag is stored as INTEGER. Because the
            // column is non-nullable, the default of false is what lets the column be added to a
            // table that already has rows: every existing row, seeded or not, gets 0.
            migrationBuilder.AddColumn<bool>(
                name: "AffectsStock",
                table: "DocumentTypes",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The value updates depend on the column added above, so they must run after
            // AddColumn. Each update is a plain UPDATE matched on Id; if no row has that Guid,
            // nothing changes and no error is raised.
            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("36ee2dce-beb4-434a-89d7-921cadf8aed2"),
                column: "AffectsStock",
                value: true);

            // This row is set to false explicitly, so its value is written here rather than left
            // to the column default.
            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("4764d6a9-0999-444c-848a-c75010728f35"),
                column: "AffectsStock",
                value: false);

            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("494c21e5-a289-430d-9c6b-cc152906fe3d"),
                column: "AffectsStock",
                value: true);

            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("5b6c87dd-55c7-49f3-a0ce-b2131d09a190"),
                column: "AffectsStock",
                value: true);

            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("6d064491-dd82-4862-9c67-f84323ae71ee"),
                column: "AffectsStock",
                value: true);

            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("705915e7-5ee3-485d-9efb-f2856df97ce8"),
                column: "AffectsStock",
                value: true);

            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("9a8d35a9-db03-4725-9e34-f01ff85d696d"),
                column: "AffectsStock",
                value: true);

            // This is the second and last seeded row set to false; the other nine updates set
            // true.
            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("a1bfca22-4622-489a-8cd7-af398c983009"),
                column: "AffectsStock",
                value: false);

            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("e2317d70-68fd-4f8c-99bc-98e16a0fbb7c"),
                column: "AffectsStock",
                value: true);

            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("e5a5d53f-970e-409c-acfc-e72876b2bf35"),
                column: "AffectsStock",
                value: true);

            migrationBuilder.UpdateData(
                table: "DocumentTypes",
                keyColumn: "Id",
                keyValue: new Guid("fde930e4-bcf3-4fc7-a366-103db4b4b355"),
                column: "AffectsStock",
                value: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column throws away every flag value. Applying Up again restores only
            // the eleven values listed above, and any other rows go back to false.
            migrationBuilder.DropColumn(
                name: "AffectsStock",
                table: "DocumentTypes");
        }
    }
}
