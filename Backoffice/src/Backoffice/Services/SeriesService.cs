/*
 * Reads series through the API client's hub: a lookup by id passes its includes to the server,
 * while the full list comes back from the server and is filtered on this side.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class SeriesService : ISeriesService
{
    private readonly IApiClient _apiClient;

    public SeriesService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    public Task<Series?> FindByIdAsync(Guid id, params string[]? includes) => Hub.Series_FindByIdAsync(id, includes);

    /// <summary>
    /// With includeDeleted false, series whose IsDeleted is true are dropped, so the result can be
    /// shorter than what the hub returned.
    /// </summary>
    public async Task<List<Series>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        (await Hub.Series_GetAllAsync()).Where(e => includeDeleted || !e.IsDeleted).ToList();
}
