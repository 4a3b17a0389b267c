/*
 * Checks the generic repository operations on a few entity types. SyncMany inserts or updates by
 * id and keeps the given UpdatedAt, and SyncAll treats a list as the whole table. The filtered
 * reads (last update time, all, updated since, by ids) must honour series, location and parent
 * filters. Document sync must also drop lines missing from a resync.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;
using Tests.Support;

namespace Tests.DB;

public class RepositoryTests : DbTestBase
{
    /// <summary>
    /// Fixed instants one hour apart, so update times compare exactly.
    /// </summary>
    private static readonly DateTime T1 = new(2024, 1, 1, 8, 0, 0), T2 = T1.AddHours(1), T3 = T1.AddHours(2);

    [Fact]
    public async Task SyncMany_upserts_by_id_keeps_incoming_UpdatedAt_and_saves_no_navigation()
    {
        var customers = Get<ICustomerRepository>();
        var id = Guid.NewGuid();
        // An empty table has no last update time and gives null.
        Assert.Null(await customers.GetLastUpdatedAt());

        // The null entry in the list is passed over without error.
        await customers.SyncManyAsync([new Customer { Id = id, Code = "A", UpdatedAt = T1 }, null!]);
        // The same id updates the existing row instead of adding a second one.
        await customers.SyncManyAsync([new Customer { Id = id, Code = "B", UpdatedAt = T2 }]);

        var row = Assert.Single(await customers.GetAllAsync());
        // The stored UpdatedAt is T2 as sent, not the time of saving.
        Assert.Equal(("B", T2), (row.Code, row.UpdatedAt));
        Assert.Equal(T2, await customers.GetLastUpdatedAt());
        // The since bound is inclusive: the row stamped exactly T2 is returned.
        Assert.Single(await customers.GetUpdatedSinceAsync(T2));

        // A lot that carries its (existing) type: the type fills LotTypeId and is not inserted again.
        var lotType = new LotType { Id = Guid.NewGuid(), Code = "hatchery" };
        await AddAsync(lotType);
        // The nested type shares the stored type's id but has another code. Only its id is used,
        // so the stored code "hatchery" stays.
        var lot = new Lot { Id = Guid.NewGuid(), Code = "L1", LotType = new LotType { Id = lotType.Id, Code = "copy" } };
        await Get<ILotRepository>().SyncManyAsync([lot]);
        var stored = await Get<ILotRepository>().FindByIdAsync(lot.Id!.Value, "LotType");
        Assert.Equal("hatchery", stored!.LotType!.Code);
    }

    [Fact]
    public async Task SyncAll_takes_the_list_as_the_whole_table()
    {
        var packSpecs = Get<IPackSpecRepository>();
        Guid a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid();
        await packSpecs.SyncAllAsync([new PackSpec { Id = a, Code = "A" }, new PackSpec { Id = b, Code = "B" }]);
        await packSpecs.SyncAllAsync([new PackSpec { Id = b, Code = "B2" }, new PackSpec { Id = c, Code = "C" }]);

        var codes = (await packSpecs.GetAllAsync()).Select(p => p.Code).Order();
        // A, missing from the second list, is no longer returned; B is updated and C is added.
        Assert.Equal(["B2", "C"], codes);
    }

    [Fact]
    public async Task Handling_unit_filter_selects_one_series_and_includes_the_since_time()
    {
        Guid s1 = Guid.NewGuid(), s2 = Guid.NewGuid();
        await AddAsync(new Series { Id = s1, Code = "S1" }, new Series { Id = s2, Code = "S2" });
        var handlingUnits = Get<IHandlingUnitRepository>();
        var first = new HandlingUnit { Id = Guid.NewGuid(), SeriesId = s1, UpdatedAt = T1 };
        await handlingUnits.SyncManyAsync([first,
            new HandlingUnit { Id = Guid.NewGuid(), SeriesId = s1, UpdatedAt = T2 },
            new HandlingUnit { Id = Guid.NewGuid(), SeriesId = s2, UpdatedAt = T3 }]);
        var filter = new HandlingUnitFilter { SeriesId = s1 };

        // Series s1 has rows at T1 and T2; the s2 row at T3 lies outside the filter.
        Assert.Equal(T2, await handlingUnits.GetLastUpdatedAtAsync(filter));
        Assert.Equal(2, (await handlingUnits.GetAllAsync(filter)).Count);
        // Since T2 within s1 gives only the T2 row, again with an inclusive bound.
        Assert.Equal(T2, Assert.Single(await handlingUnits.GetUpdatedSinceAsync(T2, filter)).UpdatedAt);
        // A series with no rows gives null.
        Assert.Null(await handlingUnits.GetLastUpdatedAtAsync(new HandlingUnitFilter { SeriesId = Guid.NewGuid() }));
        Assert.Equal(first.Id, Assert.Single(await handlingUnits.GetByIdsAsync([first.Id!.Value])).Id);
    }

    [Fact]
    public async Task Location_filter_gives_direct_children_with_stock_or_egg_producers()
    {
        Guid building = Guid.NewGuid(), warehouse = Guid.NewGuid();
        await Get<ILocationRepository>().SyncManyAsync([
            new Location { Id = building, Code = "B" },
            new Location { Id = warehouse, Code = "W", ParentId = building, HasStock = true },
            new Location { Id = Guid.NewGuid(), Code = "office", ParentId = building },
            new Location { Id = Guid.NewGuid(), Code = "shelf", ParentId = warehouse, HasStock = true },
            new Location { Id = Guid.NewGuid(), Code = "pavilion", ProducesEggs = true }]);

        // Only W matches: the office has no stock, and the shelf is a grandchild of the building,
        // not a direct child.
        var warehouses = await Get<ILocationRepository>().GetAllAsync(new LocationFilter { HasStock = true, ParentId = building });
        Assert.Equal("W", Assert.Single(warehouses).Code);
        // ProducesEggs alone finds the pavilion, which has no parent.
        var pavilions = await Get<ILocationRepository>().GetAllAsync(new LocationFilter { ProducesEggs = true });
        Assert.Equal("pavilion", Assert.Single(pavilions).Code);
    }

    [Fact]
    public async Task Document_sync_saves_lines_and_allocations_and_filters_by_series_and_location()
    {
        Guid type = Guid.NewGuid(), s1 = Guid.NewGuid(), s2 = Guid.NewGuid(), w1 = Guid.NewGuid(), w2 = Guid.NewGuid();
        await AddAsync(new DocumentType { Id = type, Code = "GR" }, new Series { Id = s1 }, new Series { Id = s2 },
            new Location { Id = w1 }, new Location { Id = w2 });
        var line = new DocumentLine
        {
            Id = Guid.NewGuid(),
            DocumentLineAllocations = [new DocumentLineAllocation { Id = Guid.NewGuid(), DestinationLocationId = w1 }],
        };
        // byAllocation reaches w1 only through a line allocation, while byHeader reaches w2
        // through its own destination. The third document is in s2 and has no type.
        var byAllocation = new Document { Id = Guid.NewGuid(), DocumentTypeId = type, SeriesId = s1, UpdatedAt = T1,
            DocumentLines = [line, new DocumentLine { Id = Guid.NewGuid(), DocumentLineAllocations = [] }] };
        var byHeader = new Document { Id = Guid.NewGuid(), DocumentTypeId = type, SeriesId = s1, UpdatedAt = T2, DestinationLocationId = w2 };
        var documents = Get<IDocumentRepository>();
        await documents.SyncManyAsync([byAllocation, byHeader, new Document { Id = Guid.NewGuid(), SeriesId = s2, UpdatedAt = T3 }]);
        // Resyncing with only one line must remove the other line from the store.
        byAllocation.DocumentLines = [line];
        await documents.SyncManyAsync([byAllocation]);

        string[] includes = ["DocumentLines", "DocumentLines.DocumentLineAllocations"];
        var stored = await documents.FindByIdAsync(byAllocation.Id!.Value, includes);
        Assert.Single(Assert.Single(stored!.DocumentLines!).DocumentLineAllocations!);
        Assert.Equal(T2, await documents.GetLastUpdatedAtAsync(s1));
        // With a location, s1's last update is T1 for w1 (matched by allocation) and T2 for w2
        // (matched by header).
        Assert.Equal(T1, await documents.GetLastUpdatedAtAsync(s1, w1));
        Assert.Equal(T2, await documents.GetLastUpdatedAtAsync(s1, w2));
        Assert.Null(await documents.GetLastUpdatedAtAsync(s2, w1));
        Assert.Equal(2, (await documents.GetAllAsync(s1, includes)).Count);
        Assert.Equal(byHeader.Id, Assert.Single(await documents.GetUpdatedSinceAsync(T2, s1)).Id);
        // The s2 document has no type, so only the two s1 documents are of this type.
        Assert.Equal(2, (await documents.GetAllOfType(type)).Count);
    }
}
