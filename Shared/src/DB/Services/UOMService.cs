/*
 * Lists units of measure by passing the optional includes and the soft-deleted flag straight to
 * the injected repository, without changing the results.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class UOMService : IUOMService
{
    private readonly IUOMRepository _repository;

    public UOMService(IUOMRepository repository)
    {
        _repository = repository;
    }

    public Task<List<UOM>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
