using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class DriverService(IApiClient apiClient) : IDriverService
{
    private IApiHub Hub => apiClient.Hub;

    public async Task<List<Driver>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        (await Hub.Driver_GetAllAsync()).Where(e => includeDeleted || !e.IsDeleted).ToList();
}
