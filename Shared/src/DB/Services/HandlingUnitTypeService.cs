using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

/// <summary>
/// Returns all handling unit types by forwarding the include paths and the includeDeleted flag
/// unchanged to the repository.
/// </summary>
public class HandlingUnitTypeService : IHandlingUnitTypeService
{
    private readonly IHandlingUnitTypeRepository _repository;

    public HandlingUnitTypeService(IHandlingUnitTypeRepository repository)
    {
        _repository = repository;
    }

    public Task<List<HandlingUnitType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
