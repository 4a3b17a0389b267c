/*
 * Looks up series by id or as a full list, passing the includes, and for the list the soft-deleted
 * flag, straight to the injected repository.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class SeriesService : ISeriesService
{
    private readonly ISeriesRepository _repository;

    public SeriesService(ISeriesRepository repository)
    {
        _repository = repository;
    }

    public Task<Series?> FindByIdAsync(Guid id, params string[]? includes) => _repository.FindByIdAsync(id, includes);

    public Task<List<Series>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
