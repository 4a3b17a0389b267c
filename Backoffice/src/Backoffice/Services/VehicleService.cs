/*
 * Reads vehicles through the API client's hub, taking the server's full list and removing deleted
 * ones on this side.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class VehicleService : IVehicleService
{
    private readonly IApiClient _apiClient;

    public VehicleService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// With includeDeleted false, vehicles whose IsDeleted is true are left out of the returned
    /// list.
    /// </summary>
    public async Task<List<Vehicle>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        (await Hub.Vehicle_GetAllAsync()).Where(e => includeDeleted || !e.IsDeleted).ToList();
}
