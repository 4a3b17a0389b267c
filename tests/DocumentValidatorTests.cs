/*
 * Runs DocumentValidator on a complete document after blanking the fields named in each row, then
 * checks validity and the Portuguese reason. A null reason means the document must pass with an
 * empty reason.
 */
using Shared.Common.Validators;
using Shared.Data.Entities;

namespace Tests;

public class DocumentValidatorTests
{
    /// <summary>
    /// A missing origin fails a GR, while an RF passes with neither location. A zero quantity fails
    /// unless the line also has an ordered quantity.
    /// </summary>
    [Theory]
    [InlineData("GR", "", null)]
    [InlineData("GR", "type", "Tipo de documento inválido ou vazio")]
    [InlineData("GR", "origin", "Local de origem inválido ou vazio")]
    [InlineData("RF", "origin destination", null)]
    [InlineData("RM", "lines", "Sem linhas")]
    [InlineData("RM", "product", "Existem linhas sem produto")]
    [InlineData("RM", "quantity", "Existem linhas sem quantidade")]
    [InlineData("RM", "quantity ordered", null)]
    public void Validate_refuses_what_the_screens_need_with_its_reason(string type, string missing, string? reason)
    {
        // This is the line that counts: the section line before it has no product or quantity and
        // still passes.
        var line = new DocumentLine { ProductId = Guid.NewGuid(), UOMId = Guid.NewGuid(), Quantity = 5 };
        var document = new Document
        {
            DocumentType = new DocumentType { Code = type }, DocumentTypeId = Guid.NewGuid(), SeriesId = Guid.NewGuid(),
            DocumentStatusId = Guid.NewGuid(), OriginLocationId = Guid.NewGuid(), DestinationLocationId = Guid.NewGuid(),
            SupplierId = Guid.NewGuid(),
            DocumentLines = [new DocumentLine { LineType = "section" }, line],
        };
        foreach (var field in missing.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            switch (field)
            {
                case "type": document.DocumentType = null; document.DocumentTypeId = null; break;
                case "origin": document.OriginLocationId = null; break;
                case "destination": document.DestinationLocationId = null; break;
                // Once the product line is removed, only the section line is left; the validator
                // does not count it and reports no lines.
                case "lines": document.DocumentLines.Remove(line); break;
                case "product": line.ProductId = null; break;
                case "quantity": line.Quantity = 0; break;
                case "ordered": line.OrderedQuantity = 5; break;
            }
        }

        var result = new DocumentValidator().Validate(document);

        Assert.Equal(reason == null, result.IsValid);
        Assert.Equal(reason ?? string.Empty, result.Reason);
    }
}
