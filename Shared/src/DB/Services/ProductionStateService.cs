/*
 * Lists production states through the generic IRepository rather than a dedicated repository type,
 * passing the includes and soft-deleted flag through unchanged.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class ProductionStateService : IProductionStateService
{
    private readonly IRepository<ProductionState> _repository;

    public ProductionStateService(IRepository<ProductionState> repository)
    {
        _repository = repository;
    }

    public Task<List<ProductionState>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
