using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class HandlingUnitService(IHandlingUnitRepository repository) : IHandlingUnitService
{
    public Task<List<HandlingUnit>> GetByIdsAsync(IEnumerable<Guid> ids) => repository.GetByIdsAsync(ids);
}
