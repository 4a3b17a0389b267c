using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class HandlingUnitService(IApiClient apiClient) : IHandlingUnitService
{
    private IApiHub Hub => apiClient.Hub;

    public Task<List<HandlingUnit>> GetByIdsAsync(IEnumerable<Guid> ids) => Hub.HandlingUnit_GetByIdsAsync(ids);
}
