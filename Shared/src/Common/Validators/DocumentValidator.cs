/*
 * Checks a document's header and lines and returns the first problem as a reason text, or Valid
 * when there is none. A reference counts as set when either its id or its loaded navigation is
 * present, so both new graphs and rows read by id pass. The checks run in a fixed order: type,
 * series and status, then the per-type supplier, origin and destination needs, then the lines.
 */
using Shared.Data.Entities;

namespace Shared.Common.Validators;

/// <summary>
/// Checks a document before the document screens save it.
/// </summary>
public class DocumentValidator
{
    // Header fields each document type needs, by DocumentType code.
    private static readonly Dictionary<string, (bool Origin, bool Destination, bool Supplier)> Requirements = new()
    {
        ["GR"] = (true, true, false),
        ["MS"] = (true, true, false),
        ["GT"] = (true, true, false),
        ["RF"] = (false, false, true),
        ["RM"] = (false, true, true),
    };

    public ValidationResult Validate(Document document)
    {
        // These three checks apply to every document type, so they come before the per-type table.
        if (document.DocumentTypeId == null && document.DocumentType == null)
        {
            return ValidationResult.Invalid("Tipo de documento inválido ou vazio");
        }
        if (document.SeriesId == null && document.Series == null)
        {
            return ValidationResult.Invalid("Série inválida ou vazia");
        }
        if (document.DocumentStatusId == null && document.DocumentStatus == null)
        {
            return ValidationResult.Invalid("Estado inválido ou vazio");
        }

        // The code is taken from the loaded DocumentType first, then from DocumentTypeCode. A type
        // missing from the table, or no code at all, skips these checks. For example, RF needs
        // only a supplier, while RM needs a supplier and a destination.
        if (Requirements.TryGetValue(document.DocumentType?.Code ?? document.DocumentTypeCode ?? string.Empty, out var needs))
        {
            if (needs.Supplier && document.SupplierId == null && document.Supplier == null)
            {
                return ValidationResult.Invalid("Fornecedor inválido ou vazio");
            }
            if (needs.Origin && document.OriginLocationId == null && document.OriginLocation == null)
            {
                return ValidationResult.Invalid("Local de origem inválido ou vazio");
            }
            if (needs.Destination && document.DestinationLocationId == null && document.DestinationLocation == null)
            {
                return ValidationResult.Invalid("Local de destino inválido ou vazio");
            }
        }

        // Notes and sections only carry text.
        var lines = (document.DocumentLines ?? []).Where(dl => dl.LineType != "note" && dl.LineType != "section").ToList();
        // A document with no lines, or with only notes and sections, fails here.
        if (lines.Count == 0)
        {
            return ValidationResult.Invalid("Sem linhas");
        }
        // The first bad line stops the loop. For example, Quantity 0 with OrderedQuantity 12
        // passes, but both at 0 fail.
        foreach (var line in lines)
        {
            if (line.ProductId == null && line.Product == null)
            {
                return ValidationResult.Invalid("Existem linhas sem produto");
            }
            if (line.UOMId == null && line.UOM == null)
            {
                return ValidationResult.Invalid("Existem linhas sem unidade");
            }
            // A line copied from an order may still wait for its quantity; it then has the ordered one.
            if (line.Quantity <= 0 && line.OrderedQuantity <= 0)
            {
                return ValidationResult.Invalid("Existem linhas sem quantidade");
            }
        }

        return ValidationResult.Valid();
    }
}
