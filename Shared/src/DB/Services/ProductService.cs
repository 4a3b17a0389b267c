/*
 * Reads products through the injected repository in three ways: by id, by reference among rows not
 * soft-deleted, or as a list narrowed by a ProductFilter. Every filter criterion is combined with
 * AND.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class ProductService : IProductService
{
    private readonly IProductRepository _repository;

    public ProductService(IProductRepository repository)
    {
        _repository = repository;
    }

    public Task<Product?> FindByIdAsync(Guid id, params string[]? includes) => _repository.FindByIdAsync(id, includes);

    /// <summary>
    /// Fetches every live match and keeps the first, so with duplicate references the repository's
    /// order decides which one is returned.
    /// </summary>
    public async Task<Product?> FindByReferenceAsync(string reference, params string[]? includes) =>
        (await _repository.FindAllAsync(p => p.Reference == reference && !p.IsDeleted, includes)).FirstOrDefault();

    public Task<List<Product>> GetAllAsync(ProductFilter? filter = null, string[]? includes = null)
    {
        filter ??= new ProductFilter();
        // A null ProductTypeIds means any type, but an empty list matches nothing because Contains
        // on an empty list is false. The ids become Guid? so they compare against the nullable
        // ProductTypeId.
        var anyType = filter.ProductTypeIds == null;
        var typeIds = filter.ProductTypeIds?.Select(id => (Guid?)id).ToList() ?? [];
        var excludedIds = filter.ExcludedProductIds?.Select(id => (Guid?)id).ToList() ?? [];
        return _repository.FindAllAsync(p => !p.IsDeleted
            && (filter.EggProductionSystemId == null || p.EggProductionSystemId == filter.EggProductionSystemId)
            && (anyType || typeIds.Contains(p.ProductTypeId))
            && !excludedIds.Contains(p.Id)
            && (filter.HasBOM == null || p.BOMs!.Any(b => !b.IsDeleted) == filter.HasBOM), includes);
    }
}
