using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class ProductionStateService(IApiClient apiClient) : IProductionStateService
{
    private IApiHub Hub => apiClient.Hub;

    public Task<List<ProductionState>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) => Hub.ProductionState_GetAllAsync(includes, includeDeleted);
}
