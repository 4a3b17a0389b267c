using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class ProductTypeService(IProductTypeRepository repository) : IProductTypeService
{
    public Task<List<ProductType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        repository.GetAllAsync(includes, includeDeleted);
}
