/*
 * Connects a real ApiClient to the server and drives the hub directly. It looks up the GR document
 * type, its initial status, the OVO-SOLO product and locations with stock. It then saves a
 * document whose two lines each allocate six units onto the same new HandlingUnit object. After
 * reloading, all allocations must share one non-null handling unit id. Setting the status to
 * "finished" succeeds, and a later move to "canceled" must fail with the server's reason in a
 * HubException.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Tests.Support;

namespace Tests.Sync;

/// <summary>
/// What the hub adds to DocumentService: a document saved by the Backoffice through the real ApiClient and the stand-in server.
/// </summary>
public class HubTests
{
    [Fact]
    public async Task A_new_pallet_shared_by_several_allocations_is_saved_once_and_a_refused_call_gives_the_servers_reason()
    {
        await using var environment = new SyncEnvironment();
        await environment.StartServerAsync();
        var apiClient = environment.Client().GetRequiredService<IApiClient>();
        await apiClient.ConnectAsync();
        var hub = apiClient.Hub;
        // Single throws unless the sample data has exactly one document type with code GR.
        var grType = (await hub.DocumentType_GetAllAsync(null, false)).Single(t => t.Code == "GR");
        // The mapping marked IsInitial gives the status a new GR document starts in.
        // DocumentStatus is included so the document can carry the status object as well as its
        // id.
        var open = (await hub.DocumentTypeDocumentStatusMapping_GetByDocumentTypeIdAsync(grType.Id!.Value, ["DocumentStatus"])).Single(m => m.IsInitial);
        var product = (await hub.Product_FindByReferenceAsync("OVO-SOLO", ["UOM"]))!;
        var warehouses = await hub.Location_GetAllByFilterAsync(new LocationFilter { HasStock = true });
        // Both lines go on one new pallet: it must reach the server as one pallet.
        var pallet = new HandlingUnit { Counter = 1, LabelCode = "PAL0001" };
        // Each call builds a new line and allocation, but every allocation refers to the one
        // pallet object declared above.
        DocumentLine Line() => new() { Product = product, ProductId = product.Id, UOM = product.UOM, UOMId = product.UOMId, Quantity = 6,
            DocumentLineAllocations = [new DocumentLineAllocation { ProductId = product.Id, Quantity = 6, DestinationLocationId = warehouses[0].Id, DestinationHandlingUnit = pallet }] };

        var saved = await hub.Document_SaveDocumentAsync(new Document
        {
            DocumentType = grType, DocumentTypeId = grType.Id, DocumentStatus = open.DocumentStatus, DocumentStatusId = open.DocumentStatusId,
            SeriesId = SyncEnvironment.SeriesId, Date = DateTime.Now, DestinationLocationId = warehouses[0].Id,
            DocumentLines = [Line(), Line()],
        });
        var reloaded = await hub.Document_FindByIdAsync(saved.Id!.Value, ["DocumentLines", "DocumentLines.DocumentLineAllocations"]);

        Assert.Equal([6, 6], reloaded!.DocumentLines!.Select(l => l.Quantity));
        // Distinct over all allocations' handling unit ids must leave one non-null value, and a
        // second value would mean the pallet was inserted twice.
        Assert.NotNull(Assert.Single(reloaded.DocumentLines!.SelectMany(l => l.DocumentLineAllocations!).Select(a => a.DestinationHandlingUnitId).Distinct()));

        await hub.Document_SetDocumentStatusAsync(saved.Id.Value, "finished");
        // The server's refusal reaches the caller as a HubException carrying the server's message.
        var refused = await Assert.ThrowsAsync<HubException>(() => hub.Document_SetDocumentStatusAsync(saved.Id.Value, "canceled"));
        Assert.Contains("O documento não pode passar ao estado 'canceled' a partir do estado atual", refused.Message);
    }
}
