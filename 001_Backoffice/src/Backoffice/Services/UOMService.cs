using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class UOMService(IApiClient apiClient) : IUOMService
{
    private IApiHub Hub => apiClient.Hub;

    public async Task<List<UOM>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        (await Hub.UOM_GetAllAsync()).Where(e => includeDeleted || !e.IsDeleted).ToList();
}
