/*
 * Forwards product type reads to the hub that the injected API client holds, passing includes and
 * the deleted flag through unchanged, with no caching or filtering of its own.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class ProductTypeService : IProductTypeService
{
    private readonly IApiClient _apiClient;

    public ProductTypeService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    /// <summary>
    /// Read from the client on every call, so each request uses whatever hub the client holds at
    /// that moment.
    /// </summary>
    private IApiHub Hub => _apiClient.Hub;

    public Task<List<ProductType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) => Hub.ProductType_GetAllAsync(includes, includeDeleted);
}
