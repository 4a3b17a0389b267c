/*
 * Adds LotFilter-scoped reads: the newest change stamp, all lots, and lots changed since a time.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;

namespace Shared.DB.Interfaces;

public interface ILotRepository : IRepository<Lot>
{
    Task<DateTime?> GetLastUpdatedAtAsync(LotFilter filter);
    Task<List<Lot>> GetAllAsync(LotFilter filter);
    Task<List<Lot>> GetUpdatedSinceAsync(DateTime since, LotFilter filter);
}
