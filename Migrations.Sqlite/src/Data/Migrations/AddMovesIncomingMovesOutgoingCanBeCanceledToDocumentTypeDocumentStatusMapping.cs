/*
 * Adds three boolean flags, MovesIncoming, MovesOutgoing and CanBeCanceled, to
 * DocumentTypeDocumentStatusMappings and sets them on eleven existing rows picked by fixed Guid
 * keys. Up must add all three columns before any UpdateData call, since each update writes to
 * them. The updates set CanBeCanceled on every listed row and one of the Moves flags on two of
 * them. Down drops the columns, which discards the values set here along with them.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations;

[DbContext(typeof(Shared.Data.DbContexts.AppDbContext))]
[Migration("20250401101613_AddMovesIncomingMovesOutgoingCanBeCanceledToDocumentTypeDocumentStatusMapping")]
public partial class AddMovesIncomingMovesOutgoingCanBeCanceledToDocumentTypeDocumentStatusMapping : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Non-null with default false: SQLite accepts a NOT NULL column added to a table that has
        // rows only when a non-null default is given, and every existing row gets that value,
        // stored as 0.
        migrationBuilder.AddColumn<bool>(
            name: "MovesIncoming",
            table: "DocumentTypeDocumentStatusMappings",
            type: "INTEGER",
            nullable: false,
            defaultValue: false);

        // Starts false on every row; of the updates below only the EC open one writes to it.
        migrationBuilder.AddColumn<bool>(
            name: "MovesOutgoing",
            table: "DocumentTypeDocumentStatusMappings",
            type: "INTEGER",
            nullable: false,
            defaultValue: false);

        // Also false by default; each of the eleven updates below sets it to true, so any mapping
        // row not listed stays not cancelable.
        migrationBuilder.AddColumn<bool>(
            name: "CanBeCanceled",
            table: "DocumentTypeDocumentStatusMappings",
            type: "INTEGER",
            nullable: false,
            defaultValue: false);

        // The statuses a document leaves on its way (the initial "open" of each type) can be
        // cancelled; open orders count as stock to come in or to go out.
        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("937632f7-345e-492d-9699-25312f03e34f"), // GR open
            columns: new[] { "CanBeCanceled" },
            values: new object[] { true });

        // The values array matches the columns array by position: here the first true goes to
        // CanBeCanceled and the second to MovesOutgoing, so the two arrays have to stay the same
        // length and in the same order.
        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("a30d73a9-2671-4153-9b24-74f6ef016e20"), // EC open: an open customer order is stock to go out
            columns: new[] { "CanBeCanceled", "MovesOutgoing" },
            values: new object[] { true, true });

        // Rows like this one change only CanBeCanceled; their Moves flags keep the false default
        // from the AddColumn steps above.
        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("71a1143d-4722-446a-a21f-74dcf44c6898"), // MS open
            columns: new[] { "CanBeCanceled" },
            values: new object[] { true });

        // The only row that sets MovesIncoming; its values pair with the columns by position as in
        // the EC update.
        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("4c6b9c22-7704-4cb7-a99e-561eee69ebd7"), // RF open: an open supplier order is stock to come in
            columns: new[] { "CanBeCanceled", "MovesIncoming" },
            values: new object[] { true, true });

        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("31ece52c-3851-41fa-bf77-9c3089fe1e55"), // RM open
            columns: new[] { "CanBeCanceled" },
            values: new object[] { true });

        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("b5b0e929-ba0e-49f6-854d-8c810d337ddc"), // OP open
            columns: new[] { "CanBeCanceled" },
            values: new object[] { true });

        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("d2d071b9-9011-49f3-a5b5-2130a5ca09a8"), // GT open
            columns: new[] { "CanBeCanceled" },
            values: new object[] { true });

        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("6c50e100-36a3-4ecc-a125-f5b0f73aac76"), // EX open
            columns: new[] { "CanBeCanceled" },
            values: new object[] { true });

        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("a86d206f-2975-402b-b4e9-1388bd7f27ee"), // AE open
            columns: new[] { "CanBeCanceled" },
            values: new object[] { true });

        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("3f57bc9b-a0d6-44f9-9241-fdc4af67ce52"), // DF open
            columns: new[] { "CanBeCanceled" },
            values: new object[] { true });

        // The last of the eleven updates; each targets one row by its Id key and sets only the
        // columns it names.
        migrationBuilder.UpdateData(
            table: "DocumentTypeDocumentStatusMappings",
            keyColumn: "Id",
            keyValue: new Guid("465e9e1a-a133-4509-810b-642b7c7cc301"), // DC open
            columns: new[] { "CanBeCanceled" },
            values: new object[] { true });
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the columns removes their values too, so Down needs no UpdateData to undo the
        // flags set in Up.
        migrationBuilder.DropColumn(
            name: "MovesIncoming",
            table: "DocumentTypeDocumentStatusMappings");

        migrationBuilder.DropColumn(
            name: "MovesOutgoing",
            table: "DocumentTypeDocumentStatusMappings");

        migrationBuilder.DropColumn(
            name: "CanBeCanceled",
            table: "DocumentTypeDocumentStatusMappings");
    }
}
