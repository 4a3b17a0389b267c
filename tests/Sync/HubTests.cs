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
    public async Task A_document_is_saved_walked_and_cancelled_through_the_hub()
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

        var saved = await hub.Document_SaveDocumentAsync(new Document
        {
            DocumentType = grType, DocumentTypeId = grType.Id, DocumentStatus = open.DocumentStatus, DocumentStatusId = open.DocumentStatusId,
            SeriesId = SyncEnvironment.SeriesId, Date = DateTime.Now, DestinationLocationId = warehouses[0].Id,
            DocumentLines = [new DocumentLine { Product = product, ProductId = product.Id, UOM = product.UOM, UOMId = product.UOMId, Quantity = 12 }],
        });
        var first = await hub.Document_GetFirstAsync(grType.Id.Value, SyncEnvironment.SeriesId, null);
        var next = await hub.Document_GetNextAsync(grType.Id.Value, SyncEnvironment.SeriesId, first!.Id!.Value, null);
        await hub.Document_SetDocumentStatusAsync(saved.Id!.Value, "canceled");
        var reloaded = await hub.Document_FindByIdAsync(saved.Id.Value, ["DocumentStatus", "DocumentLines"]);

        Assert.Equal(2, saved.Number);
        Assert.Equal(saved.Id, next!.Id);
        Assert.Equal("canceled", reloaded!.DocumentStatus!.Code);
        Assert.Equal(12, Assert.Single(reloaded.DocumentLines!).Quantity);
        Assert.Single(await hub.Inventory_GetStockLevelsAsync(new InventoryFilter { ProductId = product.Id }));
        Assert.NotNull(Assert.Single(await hub.Supplier_GetAllWithIncludesAsync(["SupplierProductTypes"])).SupplierProductTypes);
    }

    [Fact]
    public async Task A_new_pallet_shared_by_two_lines_is_saved_once()
    {
        await using var environment = new SyncEnvironment();
        await environment.StartServerAsync();
        var apiClient = environment.Client().GetRequiredService<IApiClient>();
        await apiClient.ConnectAsync();
        var hub = apiClient.Hub;
        var grType = (await hub.DocumentType_GetAllAsync(null, false)).Single(t => t.Code == "GR");
        var open = (await hub.DocumentTypeDocumentStatusMapping_GetByDocumentTypeIdAsync(grType.Id!.Value, null)).Single(m => m.IsInitial);
        var product = (await hub.Product_FindByReferenceAsync("OVO-SOLO", null))!;
        var pallet = new HandlingUnit { Counter = 1, LabelCode = "PAL0001" };
        DocumentLine Line() => new() { ProductId = product.Id, Quantity = 6, DocumentLineAllocations =
            [new DocumentLineAllocation { ProductId = product.Id, Quantity = 6, DestinationLocationId = SyncEnvironment.WarehouseId, DestinationHandlingUnit = pallet }] };

        var saved = await hub.Document_SaveDocumentAsync(new Document
        {
            DocumentTypeId = grType.Id, DocumentStatusId = open.DocumentStatusId, SeriesId = SyncEnvironment.SeriesId, DocumentLines = [Line(), Line()],
        });

        await using var server = environment.ServerContext();
        var palletIds = server.DocumentLineAllocations.Where(a => saved.DocumentLines!.Select(l => l.Id).Contains(a.DocumentLineId))
            .Select(a => a.DestinationHandlingUnitId).Distinct().ToList();
        Assert.Single(palletIds);
        Assert.Single(server.HandlingUnits.Where(h => h.LabelCode == "PAL0001"));
    }
}
