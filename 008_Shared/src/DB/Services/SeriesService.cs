using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class SeriesService(ISeriesRepository repository) : ISeriesService
{
    public Task<Series?> FindByIdAsync(Guid id, params string[]? includes) => repository.FindByIdAsync(id, includes);

    public Task<List<Series>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        repository.GetAllAsync(includes, includeDeleted);
}
