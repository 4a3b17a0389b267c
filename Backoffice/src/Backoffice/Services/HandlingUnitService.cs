/*
 * Fetches handling units by id through the shared API client's hub.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class HandlingUnitService : IHandlingUnitService
{
    private readonly IApiClient _apiClient;

    public HandlingUnitService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// The ids sequence is handed to the hub as it is, without being enumerated here.
    /// </summary>
    public Task<List<HandlingUnit>> GetByIdsAsync(IEnumerable<Guid> ids) => Hub.HandlingUnit_GetByIdsAsync(ids);
}
