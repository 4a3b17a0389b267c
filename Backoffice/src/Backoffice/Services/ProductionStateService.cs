/*
 * Forwards production state reads to the API client's hub, passing includes and the deleted flag
 * through unchanged; nothing is cached or filtered here.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class ProductionStateService : IProductionStateService
{
    private readonly IApiClient _apiClient;

    public ProductionStateService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    /// <summary>
    /// Read from the client on each call rather than stored, so it follows the client's current
    /// hub.
    /// </summary>
    private IApiHub Hub => _apiClient.Hub;

    public Task<List<ProductionState>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) => Hub.ProductionState_GetAllAsync(includes, includeDeleted);
}
