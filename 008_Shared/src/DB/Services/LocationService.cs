using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class LocationService(ILocationRepository repository) : ILocationService
{
    public Task<List<Location>> GetAllAsync(LocationFilter filter) => repository.GetAllAsync(filter);

    public Task<Location?> FindByIdAsync(Guid id, params string[]? includes) => repository.FindByIdAsync(id, includes);
}
