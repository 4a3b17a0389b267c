using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Repositories;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class ProductionStateService(IServiceScopeFactory scopeFactory) : IProductionStateService
{
    private readonly DBRepository<ProductionState> _repository = new(scopeFactory);

    public Task<List<ProductionState>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
