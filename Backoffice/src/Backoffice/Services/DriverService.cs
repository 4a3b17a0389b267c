/*
 * Loads drivers through the shared API client's hub.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class DriverService : IDriverService
{
    private readonly IApiClient _apiClient;

    public DriverService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// The hub is called without arguments. With includeDeleted false, only drivers whose IsDeleted
    /// is false remain; with true, the list comes back whole.
    /// </summary>
    public async Task<List<Driver>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        (await Hub.Driver_GetAllAsync()).Where(e => includeDeleted || !e.IsDeleted).ToList();
}
