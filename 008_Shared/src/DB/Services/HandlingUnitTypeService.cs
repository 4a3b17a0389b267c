using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class HandlingUnitTypeService(IHandlingUnitTypeRepository repository) : IHandlingUnitTypeService
{
    public Task<List<HandlingUnitType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        repository.GetAllAsync(includes, includeDeleted);
}
