using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

/// <summary>
/// Returns all egg production systems by passing the include paths and the includeDeleted flag
/// unchanged to the injected repository.
/// </summary>
public class EggProductionSystemService : IEggProductionSystemService
{
    private readonly IEggProductionSystemRepository _repository;

    public EggProductionSystemService(IEggProductionSystemRepository repository)
    {
        _repository = repository;
    }

    public Task<List<EggProductionSystem>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
