/*
 * Runs BarnEntry's startup and DBSyncManager against the server through the real ApiClient. The
 * first test checks that start pulls the sample data into the client's local database. It then
 * checks that SyncAll pushes a renamed terminal and two offline documents, each with its own
 * pallet and lot. The second test checks that a client with an unknown terminal id fails to start.
 * After a server restart, the known terminal must receive only the document aimed at its
 * warehouse. The third checks that TrySyncDocument returns false while disconnected and true once
 * reconnected, with the pallet and lot stored on the server.
 */
using BarnEntry.Managers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;
using Tests.Support;

namespace Tests.Sync;

/// <summary>
/// BarnEntry's start and DBSyncManager through the real ApiClient against the stand-in server.
/// </summary>
public class SyncTests
{
    /// <summary>
    /// These ids let the documents below refer to rows by id alone, with no navigation objects set.
    /// </summary>
    private static readonly Guid GR = new("36ee2dce-beb4-434a-89d7-921cadf8aed2");
    private static readonly Guid Open = new("b989148d-c484-4440-b330-ce5d61e9f7f7");
    private static readonly Guid Product = new("b2000000-0000-4000-8000-000000000001");
    private static readonly Guid Unit = new("4f36f3fe-f2b6-4e92-8e3f-cce7c21c05d1");

    /// <summary>
    /// The counter makes each document's pallet label and lot code distinct. For example, counter 2
    /// gives "PAL0002" and "2PT0002250501".
    /// </summary>
    private static Document NewDocumentWithPalletAndLot(int counter = 1) => new()
    {
        DocumentTypeId = GR, DocumentStatusId = Open, SeriesId = SyncEnvironment.SeriesId, Date = DateTime.Now,
        DestinationLocationId = SyncEnvironment.WarehouseId,
        DocumentLines =
        [
            new DocumentLine
            {
                ProductId = Product, UOMId = Unit, Quantity = 30,
                DocumentLineAllocations =
                [
                    new DocumentLineAllocation
                    {
                        ProductId = Product, UOMId = Unit, Quantity = 30, DestinationLocationId = SyncEnvironment.WarehouseId,
                        DestinationHandlingUnit = new HandlingUnit { HandlingUnitTypeId = new("cd01acda-e418-4196-b80b-f2e429863cf4"), Counter = counter, LabelCode = $"PAL000{counter}" },
                        Lot = new Lot { Code = $"2PT000{counter}250501", LotTypeId = new("eb034807-ad4d-4570-b5ef-7e4b115c785f"), ProductId = Product },
                    },
                ],
            },
        ],
    };

    [Fact]
    public async Task SyncAll_pulls_the_servers_data_settles_the_terminal_and_pushes_what_the_terminal_made()
    {
        await using var environment = new SyncEnvironment();
        await environment.StartServerAsync();
        var client = environment.Client();

        // StartAsync does the first pull, so the local checks below see the server's sample data
        // before anything is saved locally.
        await BarnEntry.Program.StartAsync(client);

        await using (var local = SyncEnvironment.LocalContext(client))
        {
            Assert.Equal("OVO-SOLO", (await local.Products.SingleAsync()).Reference);
            Assert.Equal(3, await local.Locations.CountAsync());
            Assert.Equal(SyncEnvironment.SeriesId, (await local.Terminals.SingleAsync()).SeriesId);
            // The 360 comes from the allocation pulled at start, since no local document has been
            // saved yet.
            Assert.Equal(360, (await local.DocumentLineAllocations.SingleAsync()).Quantity);
        }

        var terminals = client.GetRequiredService<ITerminalRepository>();
        var terminal = (await terminals.FindByIdAsync(Guid.Parse(SyncEnvironment.TerminalId)))!;
        // The name and UpdatedAt are changed before SyncAsync stores the terminal locally, and the
        // server check after SyncAll expects the new name.
        terminal.Name = "Terminal da entrada";
        terminal.UpdatedAt = DateTime.UtcNow;
        await terminals.SyncAsync(terminal);
        var saved = await client.GetRequiredService<IDocumentService>().SaveDocumentAsync(NewDocumentWithPalletAndLot());
        // A second offline document, saved later: both pallets and both lots must reach the server.
        await client.GetRequiredService<IDocumentService>().SaveDocumentAsync(NewDocumentWithPalletAndLot(2));

        await client.GetRequiredService<DBSyncManager>().SyncAll();

        await using var server = environment.ServerContext();
        Assert.Equal("Terminal da entrada", (await server.Terminals.SingleAsync()).Name);
        Assert.True(await server.Documents.AnyAsync(d => d.Id == saved.Id));
        // The codes are sorted on both sides, so the comparison does not depend on insert order.
        Assert.Equal(["PAL0001", "PAL0002"], await server.HandlingUnits.Select(h => h.LabelCode).OrderBy(c => c).ToListAsync());
        Assert.Equal(["2PT0001250501", "2PT0002250501"], await server.Lots.Select(l => l.Code).OrderBy(c => c).ToListAsync());
    }

    [Fact]
    public async Task Reconnect_resyncs_documents_only_after_a_successful_SyncAll()
    {
        await using var environment = new SyncEnvironment();
        await environment.StartServerAsync();
        var stranger = environment.Client(Guid.NewGuid().ToString());
        var terminal = environment.Client();

        // A random terminal id unknown to the server makes start throw, and this client is later
        // checked to hold no documents.
        await Assert.ThrowsAsync<InvalidOperationException>(() => BarnEntry.Program.StartAsync(stranger));
        await BarnEntry.Program.StartAsync(terminal);
        // The new Id avoids clashing with the local documents, and empty lines leave no pallet or
        // lot to insert. The document goes straight into the server database, so the terminal can
        // only learn of it by resyncing.
        var later = NewDocumentWithPalletAndLot();
        later.Id = Guid.NewGuid();
        later.DocumentLines = [];
        later.UpdatedAt = DateTime.UtcNow;
        // Same series, but it moves nothing at a warehouse of the terminal's building: it stays on the server.
        var atPavilion = NewDocumentWithPalletAndLot();
        atPavilion.Id = Guid.NewGuid();
        atPavilion.DocumentLines = [];
        // This id differs from WarehouseId, so only the destination location separates this
        // document from the one above.
        atPavilion.DestinationLocationId = new("10ca7100-0000-4000-8000-000000000003");
        atPavilion.UpdatedAt = later.UpdatedAt;
        await using (var server = environment.ServerContext())
        {
            server.Documents.AddRange(later, atPavilion);
            await server.SaveChangesAsync();
        }

        // The restart keeps the same port and the existing database, so the client reconnects on
        // its own and no sample data is loaded twice.
        await environment.StopServerAsync();
        await environment.StartServerAsync(loadSampleData: false);

        Assert.True(await SyncEnvironment.EventuallyAsync(async () =>
        {
            await using var local = SyncEnvironment.LocalContext(terminal);
            return await local.Documents.AnyAsync(d => d.Id == later.Id);
        }));
        // This is checked only after the other document arrived, so its absence does not come from
        // the resync still being under way.
        await using (var local = SyncEnvironment.LocalContext(terminal))
            Assert.False(await local.Documents.AnyAsync(d => d.Id == atPavilion.Id));
        await using var strangerDb = SyncEnvironment.LocalContext(stranger);
        Assert.False(await strangerDb.Documents.AnyAsync());
    }

    [Fact]
    public async Task TrySyncDocument_is_false_offline_and_true_once_the_server_holds_the_document_with_its_pallet_and_lot()
    {
        await using var environment = new SyncEnvironment();
        await environment.StartServerAsync();
        var client = environment.Client();
        var syncManager = client.GetRequiredService<DBSyncManager>();
        var apiClient = client.GetRequiredService<IApiClient>();
        await BarnEntry.Program.StartAsync(client);
        var document = await client.GetRequiredService<IDocumentService>().SaveDocumentAsync(NewDocumentWithPalletAndLot());

        await environment.StopServerAsync();
        // Waiting for the client to see the disconnect ensures that the false result below comes
        // from being offline.
        Assert.True(await SyncEnvironment.EventuallyAsync(() => Task.FromResult(!apiClient.IsConnected)));
        Assert.False(await syncManager.TrySyncDocument(document.Id!.Value));

        await environment.StartServerAsync(loadSampleData: false);
        Assert.True(await SyncEnvironment.EventuallyAsync(() => Task.FromResult(apiClient.IsConnected)));
        // Once reconnected, the same document id must now sync.
        Assert.True(await syncManager.TrySyncDocument(document.Id!.Value));

        await using var server = environment.ServerContext();
        // The allocation is found through its line's DocumentId, and SingleAsync requires exactly
        // one for this document.
        var allocation = await server.DocumentLineAllocations.Include(a => a.DestinationHandlingUnit).Include(a => a.Lot)
            .SingleAsync(a => server.DocumentLines.Any(l => l.Id == a.DocumentLineId && l.DocumentId == document.Id));
        Assert.NotNull(allocation.DestinationHandlingUnit);
        Assert.NotNull(allocation.Lot);
    }
}
