/*
 * Adds a "confirmed" document status and places it between the existing workflow steps for one
 * document type. Up inserts the status row, moves the approved and rejected mappings one sort
 * position later (3 to 4, 4 to 5), and inserts a mapping for the new status at the freed position
 * 3. That mapping moves stock both out and in, can be canceled and selected, and blocks editing.
 * Down undoes the steps in reverse: it deletes the mapping, which refers to the status Id, before
 * the status itself, then restores the original sort positions. The seeded rows use fixed Guids,
 * so Down and the UpdateData calls can find them by key without querying.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <summary>
    /// Adiciona o status "confirmed" para o fluxo de confirmação de documentos
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20250616151654_AddConfirmedDocumentStatus")]
    public partial class AddConfirmedDocumentStatus : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Inserir o status "confirmed"
            migrationBuilder.InsertData(
                table: "DocumentStatuses",
                columns: new[] { "Id", "Code", "Description", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[] { 
                    new Guid("ba9abdb2-f8fb-48b9-85d6-8df26a3c8d24"), 
                    "confirmed", 
                    "Confirmado", 
                    DateTime.MinValue, 
                    null, 
                    DateTime.MinValue, 
                    null, 
                    false 
                });

            // Atualizar mapeamentos existentes para ajustar valores de status
            migrationBuilder.UpdateData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("327ae01d-bdac-40e5-818c-03866fc9e3b8"), // approved
                column: "SortOrder",
                value: 4);

            // The rejected mapping goes from 4 to 5, one step after approved, which moves from 3
            // to 4. This keeps the sort positions unique and in their original order once the
            // confirmed mapping takes position 3: confirmed at 3, approved at 4, rejected at 5.
            // This must use the same key that Down uses when it restores the value to 4.
            migrationBuilder.UpdateData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("8646ed3a-0c23-4859-a223-118caee8f12f"), // rejected
                column: "SortOrder",
                value: 5);

            // Inserir mapeamento de status "confirmed" para tipo documento "Ajuste de Estoque"
            migrationBuilder.InsertData(
                table: "DocumentTypeDocumentStatusMappings",
                columns: new[] { "Id", "DocumentTypeId", "DocumentStatusId", "IsInitial", "IsFinal", "SortOrder", "MovesStockOut", "MovesStockIn", "MovesIncoming", "MovesOutgoing", "CanBeCanceled", "CanBeSelected", "AllowEdit", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[] { 
                    new Guid("8a566abc-bb9e-447b-b89f-6eb69cc0dbdc"), 
                    new Guid("a1bfca22-4622-489a-8cd7-af398c983009"), // Ajuste de Estoque
                    new Guid("ba9abdb2-f8fb-48b9-85d6-8df26a3c8d24"), // confirmed
                    false, // IsInitial
                    false, // IsFinal
                    3, // SortOrder
                    true, // MovesStockOut
                    true, // MovesStockIn (confirmado move estoque)
                    false, // MovesIncoming
                    false, // MovesOutgoing
                    true, // CanBeCanceled
                    true, // CanBeSelected
                    false, // AllowEdit (confirmado não pode ser editado)
                    DateTime.MinValue, 
                    null, 
                    DateTime.MinValue, 
                    null, 
                    false 
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Remover mapeamento de status "confirmed"
            migrationBuilder.DeleteData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("8a566abc-bb9e-447b-b89f-6eb69cc0dbdc"));

            // Remover status "confirmed"
            migrationBuilder.DeleteData(
                table: "DocumentStatuses",
                keyColumn: "Id",
                keyValue: new Guid("ba9abdb2-f8fb-48b9-85d6-8df26a3c8d24"));

            // Reverter mapeamentos para valores originais
            migrationBuilder.UpdateData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("327ae01d-bdac-40e5-818c-03866fc9e3b8"), // approved
                column: "SortOrder",
                value: 3);

            // Rejected goes back to 4 and approved goes back to 3. This closes the gap left when
            // the confirmed mapping at position 3 is deleted, and returns both rows to the values
            // they had before Up ran. Running Down without Up first would still set these values,
            // since UpdateData matches only on the fixed Id.
            migrationBuilder.UpdateData(
                table: "DocumentTypeDocumentStatusMappings",
                keyColumn: "Id",
                keyValue: new Guid("8646ed3a-0c23-4859-a223-118caee8f12f"), // rejected
                column: "SortOrder",
                value: 4);
        }
    }
}
