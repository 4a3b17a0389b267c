using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class InventoryService(IApiClient apiClient) : IInventoryService
{
    private IApiHub Hub => apiClient.Hub;

    public Task<List<StockLevel>> GetStockLevelsAsync(InventoryFilter filter) => Hub.Inventory_GetStockLevelsAsync(filter);

    public Task<StockBalance> GetStockBalanceAsync(Guid productId) => Hub.Inventory_GetStockBalanceAsync(productId);
}
