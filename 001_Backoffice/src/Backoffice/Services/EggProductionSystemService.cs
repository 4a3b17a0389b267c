using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class EggProductionSystemService(IApiClient apiClient) : IEggProductionSystemService
{
    private IApiHub Hub => apiClient.Hub;

    public async Task<List<EggProductionSystem>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        (await Hub.EggProductionSystem_GetAllAsync()).Where(e => includeDeleted || !e.IsDeleted).ToList();
}
