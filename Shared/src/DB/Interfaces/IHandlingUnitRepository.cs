/*
 * Adds handling unit reads scoped by a HandlingUnitFilter: the newest change stamp, all rows, and
 * rows changed since a time.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;

namespace Shared.DB.Interfaces;

public interface IHandlingUnitRepository : IRepository<HandlingUnit>
{
    Task<DateTime?> GetLastUpdatedAtAsync(HandlingUnitFilter filter);
    Task<List<HandlingUnit>> GetAllAsync(HandlingUnitFilter filter);
    Task<List<HandlingUnit>> GetUpdatedSinceAsync(DateTime since, HandlingUnitFilter filter);
}
