/*
 * Adds one row with code "quality_control" to the DocumentStatuses table and removes it again on
 * rollback. Up inserts the row under a fixed Guid, and Down deletes by that same Guid, so the two
 * literals must stay identical.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250521113724_InsertQualityControlIntoDocumentStatusTable")]
    public partial class InsertQualityControlIntoDocumentStatusTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The audit timestamps are set to DateTime.MinValue and the user ids to null, and
            // IsDeleted is false so the status starts out active.
            migrationBuilder.InsertData(
               table: "DocumentStatuses",
               columns: new[] { "Id", "Code", "CreatedAt", "CreatedByUserId", "Description", "IsDeleted", "UpdatedAt", "UpdatedByUserId" },
               values: new object[] {
                new Guid("00e19279-ed4f-48aa-a1fb-0788f65a3ead"),
                "quality_control",
                DateTime.MinValue,                 
                null,
                "Controlo de Qualidade",
                false,
                DateTime.MinValue,                
                null
               }
           );
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matches on Id alone, so any row holding this Guid is removed whatever its other
            // columns contain.
            migrationBuilder.DeleteData(
                            table: "DocumentStatuses",
                            keyColumn: "Id",
                            keyValue: new Guid("00e19279-ed4f-48aa-a1fb-0788f65a3ead")
                        );
        }
    }
}
