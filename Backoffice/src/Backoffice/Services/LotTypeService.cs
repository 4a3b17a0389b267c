/*
 * Lists lot types through the shared API client's hub.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class LotTypeService : ILotTypeService
{
    private readonly IApiClient _apiClient;

    public LotTypeService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// The hub is called without arguments. With includeDeleted false, only lot types whose
    /// IsDeleted is false remain; with true, every one is kept.
    /// </summary>
    public async Task<List<LotType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        (await Hub.LotType_GetAllAsync()).Where(e => includeDeleted || !e.IsDeleted).ToList();
}
