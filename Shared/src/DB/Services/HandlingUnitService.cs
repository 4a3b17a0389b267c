using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

/// <summary>
/// Passes a request for handling units by their Ids straight to the handling unit repository and
/// returns its list.
/// </summary>
public class HandlingUnitService : IHandlingUnitService
{
    private readonly IHandlingUnitRepository _repository;

    public HandlingUnitService(IHandlingUnitRepository repository)
    {
        _repository = repository;
    }

    public Task<List<HandlingUnit>> GetByIdsAsync(IEnumerable<Guid> ids) => _repository.GetByIdsAsync(ids);
}
