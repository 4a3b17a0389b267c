/*
 * Adds a read of locations selected by a LocationFilter.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;

namespace Shared.DB.Interfaces;

public interface ILocationRepository : IRepository<Location>
{
    Task<List<Location>> GetAllAsync(LocationFilter filter);
}
