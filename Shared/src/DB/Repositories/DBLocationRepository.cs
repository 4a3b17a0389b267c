/*
 * Adds a filtered location read on top of the base calls. The predicate goes to the base
 * QueryAsync. An empty filter returns every location not deleted, and a null ParentId covers
 * top-level and child locations alike.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBLocationRepository : DBRepository<Location>, ILocationRepository
{
    public DBLocationRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }

    /// <summary>Locations not deleted that match every filter value given; ParentId selects direct children.</summary>
    public Task<List<Location>> GetAllAsync(LocationFilter filter) =>
        QueryAsync(l => !l.IsDeleted
            && (filter.HasStock == null || l.HasStock == filter.HasStock)
            && (filter.ProducesEggs == null || l.ProducesEggs == filter.ProducesEggs)
            && (filter.ParentId == null || l.ParentId == filter.ParentId));
}
