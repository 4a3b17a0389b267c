/*
 * Loads egg production systems through the shared API client's hub.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class EggProductionSystemService : IEggProductionSystemService
{
    private readonly IApiClient _apiClient;

    public EggProductionSystemService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// The hub call takes no arguments, and the deleted filter runs on the client. With
    /// includeDeleted false, only entries whose IsDeleted is false remain; with true, all are kept.
    /// </summary>
    public async Task<List<EggProductionSystem>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        (await Hub.EggProductionSystem_GetAllAsync()).Where(e => includeDeleted || !e.IsDeleted).ToList();
}
