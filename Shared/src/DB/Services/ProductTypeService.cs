/*
 * Lists product types by handing the optional includes and the soft-deleted flag straight to the
 * injected repository, unchanged and without any further filtering.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class ProductTypeService : IProductTypeService
{
    private readonly IProductTypeRepository _repository;

    public ProductTypeService(IProductTypeRepository repository)
    {
        _repository = repository;
    }

    public Task<List<ProductType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
