using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class ProductTypeService(IApiClient apiClient) : IProductTypeService
{
    private IApiHub Hub => apiClient.Hub;

    public Task<List<ProductType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) => Hub.ProductType_GetAllAsync(includes, includeDeleted);
}
