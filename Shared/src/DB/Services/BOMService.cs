/*
 * Lists the non-deleted BOM rows of one product by handing a product filter and the include paths
 * to the repository's FindAllAsync.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class BOMService : IBOMService
{
    private readonly IBOMRepository _repository;

    public BOMService(IBOMRepository repository)
    {
        _repository = repository;
    }

    public Task<List<BOM>> GetByProductIdAsync(Guid productId, params string[]? includes) =>
        _repository.FindAllAsync(b => b.ProductId == productId && !b.IsDeleted, includes);
}
