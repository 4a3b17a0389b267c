using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class EggProductionSystemService(IEggProductionSystemRepository repository) : IEggProductionSystemService
{
    public Task<List<EggProductionSystem>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        repository.GetAllAsync(includes, includeDeleted);
}
