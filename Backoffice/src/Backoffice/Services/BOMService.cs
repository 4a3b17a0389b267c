/*
 * Fetches bills of materials for a product through the shared API client's hub.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class BOMService : IBOMService
{
    private readonly IApiClient _apiClient;

    public BOMService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// Called with no includes, params gives an empty array; only an explicit null reaches the hub
    /// as null.
    /// </summary>
    public Task<List<BOM>> GetByProductIdAsync(Guid productId, params string[]? includes) => Hub.BOM_GetByProductIdAsync(productId, includes);
}
