/*
 * Series lookups: one series by id, or all series, optionally including soft-deleted ones.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface ISeriesService
{
    Task<Series?> FindByIdAsync(Guid id, params string[]? includes);
    Task<List<Series>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
}
