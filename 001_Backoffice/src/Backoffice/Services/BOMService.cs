using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class BOMService(IApiClient apiClient) : IBOMService
{
    private IApiHub Hub => apiClient.Hub;

    public Task<List<BOM>> GetByProductIdAsync(Guid productId, params string[]? includes) => Hub.BOM_GetByProductIdAsync(productId, includes);
}
