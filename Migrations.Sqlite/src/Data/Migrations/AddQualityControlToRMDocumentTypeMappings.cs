/*
 * Entity Framework Core migration for the SQLite AppDbContext that inserts one seeded row into
 * DocumentTypeDocumentStatusMappings at SortOrder 3 and moves two existing rows down one position
 * to make room. Down undoes this by deleting the inserted row and restoring the two earlier
 * SortOrder values.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250521115007_AddQualityControlToRMDocumentTypeMappings")]
    public partial class AddQualityControlToRMDocumentTypeMappings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Moves this row from position 3 to 4. The next update moves the other row from 4 to
            // 5, which leaves position 3 for the inserted row.
            migrationBuilder.UpdateData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("2be47420-4a45-45d8-8749-b4491bd36b70"),
                column: "SortOrder",
                value: 4);

            migrationBuilder.UpdateData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("d7ff7c16-420e-430c-9d5f-ca478c3097eb"),
                column: "SortOrder",
                value: 5);

            // Values match the columns by position. The new row can be canceled, moves stock in
            // and out, and is neither initial nor final, selectable nor editable. Both timestamps
            // are DateTime.MinValue and both user IDs are null.
            migrationBuilder.InsertData(
                table: "DocumentTypeDocumentStatusMappings",
                columns: new[] { "Id", "AllowEdit", "CanBeCanceled", "CanBeSelected", "CreatedAt", "CreatedByUserId", "DocumentStatusId", "DocumentTypeId", "IsDeleted", "IsFinal", "IsInitial", "MovesIncoming", "MovesOutgoing", "MovesStockIn", "MovesStockOut", "SortOrder", "UpdatedAt", "UpdatedByUserId" },
                values: new object[] { new Guid("be6af2e7-e78e-43f0-8fde-9475af062248"), false, true, false, new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified), null, new Guid("00e19279-ed4f-48aa-a1fb-0788f65a3ead"), new Guid("6d064491-dd82-4862-9c67-f84323ae71ee"), false, false, false, false, false, true, true, 3, new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified), null });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The inserted row is removed first, so position 3 is empty before the shifted rows
            // return to 3 and 4.
            migrationBuilder.DeleteData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("be6af2e7-e78e-43f0-8fde-9475af062248"));

            migrationBuilder.UpdateData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("2be47420-4a45-45d8-8749-b4491bd36b70"),
                column: "SortOrder",
                value: 3);

            migrationBuilder.UpdateData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("d7ff7c16-420e-430c-9d5f-ca478c3097eb"),
                column: "SortOrder",
                value: 4);
        }
    }
}
