using Shared.Data.Entities;
using Shared.Data.Filters;

namespace Shared.Interfaces;

public interface IProductService
{
    Task<Product?> FindByIdAsync(Guid id, params string[]? includes);
    /// <summary>The product whose Reference is exactly <paramref name="reference"/>, or null.</summary>
    Task<Product?> FindByReferenceAsync(string reference, params string[]? includes);
    /// <summary>Products for the product search: those matching every value the filter gives.</summary>
    Task<List<Product>> GetAllAsync(ProductFilter? filter = null, string[]? includes = null);
}
