/*
 * Scopes handling unit sync reads to a series. Each method builds a predicate on filter.SeriesId
 * and hands it to the base LastUpdatedAtAsync or QueryAsync, so the newest stamp, the full list
 * and the changes all cover the same rows.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

/// <summary>The filter selects one series (all series when SeriesId is null).</summary>
public class DBHandlingUnitRepository : DBRepository<HandlingUnit>, IHandlingUnitRepository
{
    public DBHandlingUnitRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }

    public Task<DateTime?> GetLastUpdatedAtAsync(HandlingUnitFilter filter) =>
        LastUpdatedAtAsync(hu => filter.SeriesId == null || hu.SeriesId == filter.SeriesId);

    public Task<List<HandlingUnit>> GetAllAsync(HandlingUnitFilter filter) =>
        QueryAsync(hu => filter.SeriesId == null || hu.SeriesId == filter.SeriesId);

    /// <summary>
    /// The since test is inclusive, so a unit stamped exactly at since comes back again.
    /// </summary>
    public Task<List<HandlingUnit>> GetUpdatedSinceAsync(DateTime since, HandlingUnitFilter filter) =>
        QueryAsync(hu => hu.UpdatedAt >= since && (filter.SeriesId == null || hu.SeriesId == filter.SeriesId));
}
