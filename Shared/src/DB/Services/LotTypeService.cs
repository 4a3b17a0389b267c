/*
 * Lists lot types by passing the optional navigation includes and the soft-deleted flag straight
 * to the injected repository, with no filtering or sorting of its own.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class LotTypeService : ILotTypeService
{
    private readonly ILotTypeRepository _repository;

    public LotTypeService(ILotTypeRepository repository)
    {
        _repository = repository;
    }

    public Task<List<LotType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
