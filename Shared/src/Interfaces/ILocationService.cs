/*
 * Location lookups: one location by id, or every location that matches a LocationFilter.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;

namespace Shared.Interfaces;

public interface ILocationService
{
    Task<List<Location>> GetAllAsync(LocationFilter filter);
    Task<Location?> FindByIdAsync(Guid id, params string[]? includes);
}
