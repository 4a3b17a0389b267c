using Shared.Common.Validators;
using Shared.Data.Entities;
using Shared.Services;

namespace Tests;

public class DocumentValidatorTests
{
    [Theory]
    [InlineData("GR", "", null)]
    [InlineData("GR", "type", "Tipo de documento inválido ou vazio")]
    [InlineData("GR", "series", "Série inválida ou vazia")]
    [InlineData("GR", "status", "Estado inválido ou vazio")]
    [InlineData("GR", "origin", "Local de origem inválido ou vazio")]
    [InlineData("MS", "destination", "Local de destino inválido ou vazio")]
    [InlineData("RF", "supplier", "Fornecedor inválido ou vazio")]
    [InlineData("RF", "origin destination", null)]
    [InlineData("RM", "lines", "Sem linhas")]
    [InlineData("RM", "product", "Existem linhas sem produto")]
    [InlineData("RM", "uom", "Existem linhas sem unidade")]
    [InlineData("RM", "quantity", "Existem linhas sem quantidade")]
    [InlineData("RM", "quantity ordered", null)]
    public void Validate_RefusesWhatTheScreensNeed_WithItsReason(string type, string missing, string? reason)
    {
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
                case "series": document.SeriesId = null; break;
                case "status": document.DocumentStatusId = null; break;
                case "origin": document.OriginLocationId = null; break;
                case "destination": document.DestinationLocationId = null; break;
                case "supplier": document.SupplierId = null; break;
                case "lines": document.DocumentLines.Remove(line); break;
                case "product": line.ProductId = null; break;
                case "uom": line.UOMId = null; break;
                case "quantity": line.Quantity = 0; break;
                case "ordered": line.OrderedQuantity = 5; break;
            }
        }

        var result = new DocumentValidator().Validate(document);

        Assert.Equal(reason == null, result.IsValid);
        Assert.Equal(reason ?? string.Empty, result.Reason);
    }

    [Fact]
    public void CreateHatcheryLot_GivesANewLotOfTheProducerAndLayDay()
    {
        var lotType = new LotType { Id = Guid.NewGuid(), Code = "hatchery" };
        var series = new Series { Id = Guid.NewGuid() };
        var product = new Product { Id = Guid.NewGuid() };

        var lot = LotHelperService.CreateHatcheryLot(lotType, series, product, new DateTime(2025, 5, 1), "2PT0001");

        Assert.Null(lot.Id);
        Assert.Same(lotType, lot.LotType);
        Assert.Equal((lotType.Id, series.Id, product.Id, new DateTime(2025, 5, 1), "2PT0001", "2PT0001250501"),
            (lot.LotTypeId, lot.SeriesId, lot.ProductId, lot.LayDate, lot.EggProducerCode, lot.Code));
    }
}
