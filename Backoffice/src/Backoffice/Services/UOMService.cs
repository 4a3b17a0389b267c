/*
 * Reads units of measure through the API client's hub, taking the server's full list and filtering
 * deleted entries on this side.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class UOMService : IUOMService
{
    private readonly IApiClient _apiClient;

    public UOMService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// With includeDeleted false, units whose IsDeleted is true are dropped from the list the hub
    /// returned.
    /// </summary>
    public async Task<List<UOM>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        (await Hub.UOM_GetAllAsync()).Where(e => includeDeleted || !e.IsDeleted).ToList();
}
