/*
 * Checks that giving a document line model a product copies its id, reference, description and
 * unit. A later product with the same UOMId must keep the unit object already set; one with a
 * different UOMId must clear the unit to null while taking its UOMId.
 */
using Shared.Client.Models;
using Shared.Data.Entities;

namespace Tests;

public class DocumentModelTests
{
    [Fact]
    public void Setting_Product_fills_reference_description_unit_and_ids_and_a_reload_without_unit_keeps_it()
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
