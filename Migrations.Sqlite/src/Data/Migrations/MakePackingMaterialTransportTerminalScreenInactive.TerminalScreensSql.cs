/*
 * Unlinks the terminal named 'Packing Material Transport' from three screens, chosen by initial
 * name, by deleting their rows from the Terminal_Screens join table. Down is empty, so rolling
 * back leaves those rows deleted.
 */
#pragma warning disable CA1861
#pragma warning disable IDE1006

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Shared.Data.DbContexts;
using Shared.Models.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250527091322_MakePackingMaterialTransportTerminalScreenInactive")]
    public partial class MakePackingMaterialTransportTerminalScreenInactive : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // suppressTransaction: true stops EF Core from wrapping this SQL in its own
            // transaction, so the script can open and commit its own. defer_foreign_keys postpones
            // foreign key checks until COMMIT. Only rows that match both the terminal and a listed
            // screen are removed; if none match, nothing changes.
            migrationBuilder.Sql(@"
BEGIN TRANSACTION;

PRAGMA defer_foreign_keys = ON;

DELETE FROM ""Terminal_Screens""
WHERE ""TerminalId"" IN (
    SELECT ""Id""
    FROM ""Terminals""
    WHERE ""Name"" = 'Packing Material Transport'
)
AND ""ScreenId"" IN (
    SELECT ""Id""
    FROM ""Screens""
    WHERE ""InitialName"" IN (
        'Zframa_transport_packmat',
        'Zgen_screen',
        'Zclose_or_exit_screen'
    )
);

COMMIT;
            ", suppressTransaction: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
