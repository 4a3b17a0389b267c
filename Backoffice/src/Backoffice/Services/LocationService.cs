/*
 * Looks up locations through the shared API client's hub, either by filter or by id.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class LocationService : ILocationService
{
    private readonly IApiClient _apiClient;

    public LocationService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// GetAllAsync forwards the filter to the hub's Location_GetAllByFilterAsync, so what comes
    /// back depends on that filter.
    /// </summary>
    public Task<List<Location>> GetAllAsync(LocationFilter filter) => Hub.Location_GetAllByFilterAsync(filter);

    public Task<Location?> FindByIdAsync(Guid id, params string[]? includes) => Hub.Location_FindByIdAsync(id, includes);
}
