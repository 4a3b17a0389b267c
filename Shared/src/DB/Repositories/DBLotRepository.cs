/*
 * Scopes lot sync reads to a series. Each method builds a predicate on filter.SeriesId and passes
 * it to the base LastUpdatedAtAsync or QueryAsync, so the newest stamp, the full list and the
 * changes agree on which lots count.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

/// <summary>The filter selects one series (all series when SeriesId is null).</summary>
public class DBLotRepository : DBRepository<Lot>, ILotRepository
{
    public DBLotRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }

    public Task<DateTime?> GetLastUpdatedAtAsync(LotFilter filter) =>
        LastUpdatedAtAsync(lot => filter.SeriesId == null || lot.SeriesId == filter.SeriesId);

    public Task<List<Lot>> GetAllAsync(LotFilter filter) =>
        QueryAsync(lot => filter.SeriesId == null || lot.SeriesId == filter.SeriesId);

    /// <summary>
    /// The since test is inclusive, so a lot stamped exactly at since is returned again.
    /// </summary>
    public Task<List<Lot>> GetUpdatedSinceAsync(DateTime since, LotFilter filter) =>
        QueryAsync(lot => lot.UpdatedAt >= since && (filter.SeriesId == null || lot.SeriesId == filter.SeriesId));
}
