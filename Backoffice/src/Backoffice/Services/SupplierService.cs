/*
 * Forwards supplier list reads, with their includes, to the hub that the injected API client
 * holds; no caching or filtering happens here.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class SupplierService : ISupplierService
{
    private readonly IApiClient _apiClient;

    public SupplierService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    /// <summary>
    /// Read from the client on every call instead of kept in a field.
    /// </summary>
    private IApiHub Hub => _apiClient.Hub;

    public Task<List<Supplier>> GetAllAsync(string[]? includes = null) => Hub.Supplier_GetAllWithIncludesAsync(includes);
}
