/*
 * Exercises DocumentService against a seeded database. It covers numbering per document type and
 * series, and saving lines, allocations and the pallets and lots they create. It also covers line
 * renumbering, status changes by code, walking documents in order, and the stock levels and
 * balances that follow from allocations. Each test first seeds types, statuses, series, locations,
 * units and one product, together with status mappings whose flags decide which documents move
 * stock.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Interfaces;
using Tests.Support;

namespace Tests.DB;

/// <summary>Documents saved, numbered, cancelled and walked through DocumentService, and the stock they move.</summary>
public class DocumentServiceTests : DbTestBase
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets fresh ids for these seeded
    /// rows.
    /// </summary>
    private readonly DocumentType GR = new() { Id = Guid.NewGuid(), Code = "GR" }, MS = new() { Id = Guid.NewGuid(), Code = "MS" },
        EX = new() { Id = Guid.NewGuid(), Code = "EX" }, RF = new() { Id = Guid.NewGuid(), Code = "RF" };
    private readonly DocumentStatus Open = new() { Id = Guid.NewGuid(), Code = "open" },
        Finished = new() { Id = Guid.NewGuid(), Code = "finished" }, Canceled = new() { Id = Guid.NewGuid(), Code = "canceled" };
    private readonly Series S1 = new() { Id = Guid.NewGuid(), Code = "S1" }, S2 = new() { Id = Guid.NewGuid(), Code = "S2" };
    private readonly Location W1 = new() { Id = Guid.NewGuid() }, W2 = new() { Id = Guid.NewGuid() };
    /// <summary>
    /// A box holds 12 units; the balance test converts box quantities to units through Factor.
    /// </summary>
    private readonly UOM Unit = new() { Id = Guid.NewGuid(), Code = "un", Factor = 1 }, Box = new() { Id = Guid.NewGuid(), Code = "cx", Factor = 12 };
    private readonly Product Egg = new() { Id = Guid.NewGuid(), Reference = "EGG" };

    private IDocumentService Documents => Get<IDocumentService>();

    /// <summary>
    /// Egg is pointed at its tracking type and base unit before it is added, so the product row is
    /// stored with both ids.
    /// </summary>
    private Task SeedAsync()
    {
        // Maps a type and status to the flags for finality, cancelling and the stock columns its
        // allocations feed. Every flag defaults to false.
        DocumentTypeDocumentStatusMapping Map(DocumentType type, DocumentStatus status, bool final = false, bool cancel = false,
            bool stockIn = false, bool stockOut = false, bool incoming = false, bool outgoing = false) => new()
        {
            Id = Guid.NewGuid(), DocumentTypeId = type.Id, DocumentStatusId = status.Id, IsFinal = final, CanBeCanceled = cancel,
            MovesStockIn = stockIn, MovesStockOut = stockOut, MovesIncoming = incoming, MovesOutgoing = outgoing,
        };
        var stockTracking = new StockTrackingType { Id = Guid.NewGuid() };
        Egg.StockTrackingTypeId = stockTracking.Id;
        Egg.UOMId = Unit.Id;
        // The seeded matrix works as follows. Open and finished GR put stock in, and only open GR
        // can be cancelled. Canceled GR moves nothing. Finished MS moves stock both out and in.
        // Open EX counts as outgoing and open RF as incoming.
        return AddAsync(GR, MS, EX, RF, Open, Finished, Canceled, S1, S2, W1, W2, Unit, Box, stockTracking, Egg,
            Map(GR, Open, cancel: true, stockIn: true), Map(GR, Finished, final: true, stockIn: true), Map(GR, Canceled, final: true),
            Map(MS, Finished, stockOut: true, stockIn: true), Map(EX, Open, outgoing: true), Map(RF, Open, incoming: true));
    }

    /// <summary>
    /// A document with no id, number or barcode, for SaveDocumentAsync to fill, holding one line
    /// numbered 1 with the given allocations.
    /// </summary>
    private static Document New(DocumentType type, Series series, DocumentStatus status, params DocumentLineAllocation[] allocations) => new()
    {
        DocumentTypeId = type.Id, SeriesId = series.Id, DocumentStatusId = status.Id,
        DocumentLines = [new DocumentLine { LineNumber = 1, DocumentLineAllocations = [.. allocations] }],
    };

    /// <summary>
    /// An allocation of Egg that names its unit, locations and handling units by navigation rather
    /// than by id. The seeded ones are existing rows; a new HandlingUnit is inserted by the save.
    /// </summary>
    private DocumentLineAllocation Move(double quantity, UOM uom, Location? from = null, Location? to = null,
        HandlingUnit? fromUnit = null, HandlingUnit? toUnit = null) => new()
    {
        ProductId = Egg.Id, Quantity = quantity, UOM = uom, OriginLocation = from, DestinationLocation = to,
        OriginHandlingUnit = fromUnit, DestinationHandlingUnit = toUnit,
    };

    [Fact]
    public async Task Save_numbers_by_type_and_series_and_stores_lines_allocations_new_pallets_and_lots()
    {
        await SeedAsync();
        var pallet = new HandlingUnit { Counter = 1, LabelCode = "PAL0001" };
        var withLot = Move(6, Unit, to: W1, toUnit: pallet);
        withLot.Lot = new Lot { Code = "L1" };
        var document = New(GR, S1, Open, withLot, Move(4, Unit, to: W1, toUnit: pallet));

        // The first GR in S1 takes number 1 and the next takes 2, while S2 counts on its own from
        // 1.
        var saved = await Documents.SaveDocumentAsync(document);
        var second = await Documents.SaveDocumentAsync(New(GR, S1, Open));
        var otherSeries = await Documents.SaveDocumentAsync(New(GR, S2, Open));

        Assert.NotNull(saved.Id);
        // The barcode joins type code, series code and number, as in "GR S1/1".
        Assert.Equal((1, "GR S1/1", "GR"), (saved.Number, saved.Barcode, saved.DocumentTypeCode));
        Assert.Equal((2, 1), (second.Number, otherSeries.Number));
        var storedPallet = await QueryAsync(c => c.HandlingUnits.SingleAsync());
        // The pallet, new on this save, takes the document's series and the allocation's
        // destination location.
        Assert.Equal((S1.Id, W1.Id), (storedPallet.SeriesId, storedPallet.LocationId));
        Assert.Equal(S1.Id, (await QueryAsync(c => c.Lots.SingleAsync())).SeriesId);
        string[] includes = ["DocumentLines", "DocumentLines.DocumentLineAllocations"];
        var stored = await Documents.FindByIdAsync(saved.Id!.Value, includes);
        var allocations = Assert.Single(stored!.DocumentLines!).DocumentLineAllocations!;
        // Both allocations held the same pallet instance, which is stored once, and both point at
        // that one row.
        Assert.All(allocations, a => Assert.Equal(storedPallet.Id, a.DestinationHandlingUnitId));

        // Saving again with one allocation less replaces, and does not duplicate, lines and allocations.
        stored.DocumentLines![0].DocumentLineAllocations!.RemoveAt(1);
        // Resaving an existing document keeps its stored number 1: neither the 0 set here nor the
        // next free number, 3, is written.
        stored.Number = 0;
        await Documents.SaveDocumentAsync(stored);
        Assert.Equal((1, 1, 1), await QueryAsync(async c => (await c.DocumentLines.CountAsync(l => l.DocumentId == saved.Id),
            await c.DocumentLineAllocations.CountAsync(), (await c.Documents.FindAsync(saved.Id))!.Number)));

        // A duplicate keeps the source's line ids but is a new document: its lines are new rows.
        stored.Id = null;
        stored.DocumentLines![0].DocumentLineAllocations = [];
        var duplicate = await Documents.SaveDocumentAsync(stored);
        // The duplicate is numbered after documents 1 and 2 in GR S1.
        Assert.Equal(3, duplicate.Number);
        // There is one line per document, so the source keeps its line although the duplicate's
        // line carries the same id.
        Assert.Equal(2, await QueryAsync(c => c.DocumentLines.CountAsync(l => l.DocumentId == saved.Id || l.DocumentId == duplicate.Id)));
    }

    [Fact]
    public async Task Lines_are_numbered_in_the_order_saved_and_loaded_in_that_order()
    {
        await SeedAsync();
        var document = New(GR, S1, Open);
        document.DocumentLines = [new() { Quantity = 1 }, new() { Quantity = 2 }, new() { Quantity = 3 }];
        var saved = await Documents.SaveDocumentAsync(document);
        saved.DocumentLines!.Reverse();
        await Documents.SaveDocumentAsync(saved);

        var loaded = await Documents.FindByIdAsync(saved.Id!.Value, "DocumentLines");
        Assert.Equal([(1, 3d), (2, 2d), (3, 1d)], loaded!.DocumentLines!.Select(l => (l.LineNumber, l.Quantity)));
    }

    [Fact]
    public async Task Cancel_by_code_only_where_the_current_status_mapping_allows_it()
    {
        await SeedAsync();
        var open = await Documents.SaveDocumentAsync(New(GR, S1, Open));
        var finished = await Documents.SaveDocumentAsync(New(GR, S1, Finished));

        // Cancelling looks the status up by code; it succeeds here because the open GR mapping has
        // CanBeCanceled.
        await Documents.SetDocumentStatusAsync(open.Id!.Value, "canceled");

        Assert.Equal(Canceled.Id, (await Documents.FindByIdAsync(open.Id!.Value))!.DocumentStatusId);
        // The finished GR mapping has cancelling off, and "nosuch" matches no status. Both calls
        // throw and leave the status as it was.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Documents.SetDocumentStatusAsync(finished.Id!.Value, "canceled"));
        await Assert.ThrowsAsync<InvalidOperationException>(() => Documents.SetDocumentStatusAsync(open.Id!.Value, "nosuch"));
        Assert.Equal(Finished.Id, (await Documents.FindByIdAsync(finished.Id!.Value))!.DocumentStatusId);
    }

    [Fact]
    public async Task First_and_next_walk_one_type_and_series_and_stop_at_the_end()
    {
        await SeedAsync();
        var first = await Documents.SaveDocumentAsync(New(GR, S1, Open));
        await Documents.SaveDocumentAsync(New(EX, S1, Open));
        await Documents.SaveDocumentAsync(New(GR, S2, Open));
        var middle = await Documents.SaveDocumentAsync(New(GR, S1, Open));
        var last = await Documents.SaveDocumentAsync(New(GR, S1, Open));
        // GR S1 holds first, middle and last in that order, and the EX and GR S2 documents saved
        // between them must be skipped.
        Guid type = GR.Id!.Value, series = S1.Id!.Value;

        Assert.Equal(first.Id, (await Documents.GetFirstAsync(type, series))!.Id);
        Assert.Equal(middle.Id, (await Documents.GetNextAsync(type, series, first.Id!.Value))!.Id);
        // Next after the last document gives null and does not wrap round to the first.
        Assert.Null(await Documents.GetNextAsync(type, series, last.Id!.Value));

        // The related list: the document, then those its lines originate from.
        var copy = New(GR, S1, Open);
        // Pointing the line at first makes first a related document of copy.
        copy.DocumentLines![0].OriginDocumentId = first.Id;
        copy = await Documents.SaveDocumentAsync(copy);
        Assert.Equal([copy.Id, first.Id], (await Documents.GetDocumentWithRelatedList(copy.Id!.Value)).Select(d => d.Id));
    }

    [Fact]
    public async Task Stock_follows_allocations_of_documents_whose_status_moves_stock()
    {
        await SeedAsync();
        var pallet = new HandlingUnit();
        // Open GR moves stock in: 2 boxes on a new pallet and 24 loose units, both into W1.
        await Documents.SaveDocumentAsync(New(GR, S1, Open, Move(2, Box, to: W1, toUnit: pallet), Move(24, Unit, to: W1)));
        // Finished MS moves one box of the pallet from W1 to W2, leaving one box in each.
        await Documents.SaveDocumentAsync(New(MS, S1, Finished, Move(1, Box, W1, W2, pallet, pallet)));
        // Open EX only counts as outgoing: W1 keeps its quantity, but 12 units are no longer
        // available.
        await Documents.SaveDocumentAsync(New(EX, S1, Open, Move(12, Unit, from: W1)));
        // Open RF only counts as incoming and adds nothing to the levels.
        await Documents.SaveDocumentAsync(New(RF, S1, Open, Move(5, Unit, to: W1)));
        // A canceled GR maps to no movement, so its 100 units are ignored.
        await Documents.SaveDocumentAsync(New(GR, S1, Canceled, Move(100, Unit, to: W1)));
        // As an OP consumes a component: out of W1, into no location, so no stock anywhere else.
        await Documents.SaveDocumentAsync(New(MS, S1, Finished, Move(6, Unit, from: W1)));
        var inventory = Get<IInventoryService>();

        var levels = await inventory.GetStockLevelsAsync(new InventoryFilter { ProductId = Egg.Id });
        // There are three levels: loose units in W1, and the pallet in W1 and in W2.
        Assert.Equal(3, levels.Count);
        var loose = levels.Single(l => l.HandlingUnit == null);
        // Loose W1 holds 24 - 6 = 18 units, of which 18 - 12 outgoing = 6 are available.
        Assert.Equal((W1.Id, 18d, 6d), (loose.Location!.Id, loose.Quantity, loose.Available));
        var moved = Assert.Single(await inventory.GetStockLevelsAsync(new InventoryFilter { LocationId = W2.Id, ProductId = Egg.Id }));
        // Pallet quantities stay in boxes, with UOMFactor 12 to convert them into units.
        Assert.Equal((1d, 12d, "EGG"), (moved.Quantity, moved.UOMFactor, moved.Product!.Reference));
        Assert.Equal(2, (await inventory.GetStockLevelsAsync(new InventoryFilter { HandlingUnitId = pallet.Id })).Count);

        var balance = await inventory.GetStockBalanceAsync(Egg.Id!.Value);
        // In units, stock is 18 + 12 + 12 = 42, incoming is 5 and outgoing is 12. Available is 42
        // - 12 = 30, so incoming stock does not count as available.
        Assert.Equal((42d, 5d, 12d, 30d), (balance.Stock, balance.Incoming, balance.Outgoing, balance.Available));
    }
}
