/*
 * Finds products by id, by reference or by filter through the shared API client's hub.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class ProductService : IProductService
{
    private readonly IApiClient _apiClient;

    public ProductService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    public Task<Product?> FindByIdAsync(Guid id, params string[]? includes) => Hub.Product_FindByIdAsync(id, includes);

    /// <summary>
    /// The reference string goes to the hub unchanged, and any matching rules are applied there.
    /// </summary>
    public Task<Product?> FindByReferenceAsync(string reference, params string[]? includes) => Hub.Product_FindByReferenceAsync(reference, includes);

    /// <summary>
    /// A null filter, which is the default, is forwarded as null, and so is a null includes; the
    /// hub decides what null means.
    /// </summary>
    public Task<List<Product>> GetAllAsync(ProductFilter? filter = null, string[]? includes = null) => Hub.Product_GetAllByFilterAsync(filter, includes);
}
