/*
 * Forwards location queries to the location repository without adding logic: a filtered list, or
 * one location by Id with include paths.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class LocationService : ILocationService
{
    private readonly ILocationRepository _repository;

    public LocationService(ILocationRepository repository)
    {
        _repository = repository;
    }

    public Task<List<Location>> GetAllAsync(LocationFilter filter) => _repository.GetAllAsync(filter);

    public Task<Location?> FindByIdAsync(Guid id, params string[]? includes) => _repository.FindByIdAsync(id, includes);
}
