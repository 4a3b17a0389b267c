using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class BOMService(IBOMRepository repository) : IBOMService
{
    public Task<List<BOM>> GetByProductIdAsync(Guid productId, params string[]? includes) =>
        repository.FindAllAsync(b => b.ProductId == productId && !b.IsDeleted, includes);
}
