using Microsoft.Extensions.DependencyInjection;
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Tests.Support;

namespace Tests.Sync;

/// <summary>
/// The calls the Backoffice's services forward to the stand-in server, through the real ApiClient.
/// </summary>
public class HubTests
{
    [Fact]
    public async Task A_document_with_a_shared_new_pallet_is_saved_walked_and_cancelled_through_the_hub()
    {
        await using var environment = new SyncEnvironment();
        await environment.StartServerAsync();
        var apiClient = environment.Client().GetRequiredService<IApiClient>();
        await apiClient.ConnectAsync();
        var hub = apiClient.Hub;
        var grType = (await hub.DocumentType_GetAllAsync(null, false)).Single(t => t.Code == "GR");
        var open = (await hub.DocumentTypeDocumentStatusMapping_GetByDocumentTypeIdAsync(grType.Id!.Value, ["DocumentStatus"])).Single(m => m.IsInitial);
        var product = (await hub.Product_FindByReferenceAsync("OVO-SOLO", ["UOM"]))!;
        var warehouses = await hub.Location_GetAllByFilterAsync(new LocationFilter { HasStock = true });
        // Both lines go on one new pallet: it must reach the server as one pallet.
        var pallet = new HandlingUnit { Counter = 1, LabelCode = "PAL0001" };
        DocumentLine Line() => new() { Product = product, ProductId = product.Id, UOM = product.UOM, UOMId = product.UOMId, Quantity = 6,
            DocumentLineAllocations = [new DocumentLineAllocation { ProductId = product.Id, Quantity = 6, DestinationLocationId = warehouses[0].Id, DestinationHandlingUnit = pallet }] };

        var saved = await hub.Document_SaveDocumentAsync(new Document
        {
            DocumentType = grType, DocumentTypeId = grType.Id, DocumentStatus = open.DocumentStatus, DocumentStatusId = open.DocumentStatusId,
            SeriesId = SyncEnvironment.SeriesId, Date = DateTime.Now, DestinationLocationId = warehouses[0].Id,
            DocumentLines = [Line(), Line()],
        });
        var first = await hub.Document_GetFirstAsync(grType.Id.Value, SyncEnvironment.SeriesId, null);
        var next = await hub.Document_GetNextAsync(grType.Id.Value, SyncEnvironment.SeriesId, first!.Id!.Value, null);
        await hub.Document_SetDocumentStatusAsync(saved.Id!.Value, "canceled");
        var reloaded = await hub.Document_FindByIdAsync(saved.Id.Value, ["DocumentStatus", "DocumentLines", "DocumentLines.DocumentLineAllocations"]);

        Assert.Equal(2, saved.Number);
        Assert.Equal(saved.Id, next!.Id);
        Assert.Equal("canceled", reloaded!.DocumentStatus!.Code);
        Assert.Equal([6, 6], reloaded.DocumentLines!.Select(l => l.Quantity));
        Assert.Single(reloaded.DocumentLines!.SelectMany(l => l.DocumentLineAllocations!).Select(a => a.DestinationHandlingUnitId).Distinct());
        Assert.Single(await hub.Inventory_GetStockLevelsAsync(new InventoryFilter { ProductId = product.Id }));
        Assert.NotNull(Assert.Single(await hub.Supplier_GetAllWithIncludesAsync(["SupplierProductTypes"])).SupplierProductTypes);
    }
}
