using Shared.Client.Models;
using Shared.Data.Entities;

namespace Tests;

public class DocumentModelTests
{
    [Fact]
    public void GetDocument_GivesBackADetachedCopyWithIdsNavigationsNewPalletAndNewLot()
    {
        var status = new DocumentStatus { Id = Guid.NewGuid(), Code = "open" };
        var origin = new Location { Id = Guid.NewGuid() };
        var product = new Product { Id = Guid.NewGuid(), Reference = "OV1" };
        var uom = new UOM { Id = Guid.NewGuid() };
        var pallet = new HandlingUnit { Counter = 1, LabelCode = "PAL0001" };
        var lot = new Lot { Code = "L1" };
        var document = new Document
        {
            Id = Guid.NewGuid(), Number = 7, Barcode = "GR 1/7", Date = new DateTime(2025, 5, 1),
            DocumentTypeId = Guid.NewGuid(), DocumentStatus = status, DocumentStatusId = status.Id,
            SeriesId = Guid.NewGuid(), OriginLocationId = origin.Id, DestinationLocationId = Guid.NewGuid(),
            DocumentLines =
            [
                new DocumentLine
                {
                    Id = Guid.NewGuid(), LineNumber = 1, Product = product, ProductId = product.Id, UOM = uom, UOMId = uom.Id,
                    Description = "Ovos", Quantity = 10,
                    DocumentLineAllocations = [new DocumentLineAllocation { Id = Guid.NewGuid(), Product = product, Quantity = 10, Lot = lot, DestinationHandlingUnit = pallet }],
                },
            ],
        };

        var model = new DocumentModel(document);
        var changes = new List<string?>();
        model.PropertyChanged += (_, e) => changes.Add(e.PropertyName);
        model.OriginLocation = origin;
        model.DocumentLines[0].DocumentLineAllocations[0].Quantity = 9;
        var copy = model.GetDocument();

        Assert.NotSame(document, copy);
        Assert.Equal((document.Id, document.Number, document.Barcode, document.Date, document.DocumentTypeId, document.SeriesId, document.OriginLocationId, document.DestinationLocationId),
            (copy.Id, copy.Number, copy.Barcode, copy.Date, copy.DocumentTypeId, copy.SeriesId, copy.OriginLocationId, copy.DestinationLocationId));
        Assert.Same(status, copy.DocumentStatus);
        Assert.Same(origin, copy.OriginLocation);
        Assert.Contains(nameof(DocumentModel.DocumentLines), changes);
        var line = Assert.Single(copy.DocumentLines!);
        Assert.NotSame(document.DocumentLines[0], line);
        Assert.Equal((document.DocumentLines[0].Id, 1, product.Id, uom.Id, "Ovos", 10.0), (line.Id, line.LineNumber, line.ProductId, line.UOMId, line.Description, line.Quantity));
        var allocation = Assert.Single(line.DocumentLineAllocations!);
        Assert.Equal((document.DocumentLines[0].DocumentLineAllocations![0].Id, 9.0, (Guid?)null, (Guid?)null), (allocation.Id, allocation.Quantity, allocation.LotId, allocation.DestinationHandlingUnitId));
        Assert.Same(pallet, allocation.DestinationHandlingUnit);
        Assert.Same(lot, allocation.Lot);
    }

    [Fact]
    public void SettingProduct_FillsReferenceDescriptionUnitAndIds_AndAReloadWithoutUnitKeepsIt()
    {
        var uom = new UOM { Id = Guid.NewGuid(), Name = "dz" };
        var product = new Product { Id = Guid.NewGuid(), Reference = "OV1", Description = "Ovos L", UOM = uom, UOMId = uom.Id };
        var line = new DocumentLineModel { Product = product };

        Assert.Equal((product.Id, "OV1", "Ovos L", uom.Id), (line.ProductId, line.ProductReference, line.Description, line.UOMId));
        Assert.Same(uom, line.UOM);

        line.Product = new Product { Id = product.Id, Reference = "OV1", UOMId = uom.Id };
        Assert.Same(uom, line.UOM);

        line.Product = new Product { Id = Guid.NewGuid(), Reference = "OV2", UOMId = Guid.NewGuid() };
        Assert.Null(line.UOM);
        Assert.Equal(line.Product.UOMId, line.UOMId);
    }
}
