using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class SupplierService(IApiClient apiClient) : ISupplierService
{
    private IApiHub Hub => apiClient.Hub;

    public Task<List<Supplier>> GetAllAsync(string[]? includes = null) => Hub.Supplier_GetAllWithIncludesAsync(includes);
}
