/*
 * Reads stock data through the shared API client's hub: the levels matching an InventoryFilter,
 * and the balance of one product.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class InventoryService : IInventoryService
{
    private readonly IApiClient _apiClient;

    public InventoryService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// The filter object goes to the hub unchanged; this class builds no query of its own.
    /// </summary>
    public Task<List<StockLevel>> GetStockLevelsAsync(InventoryFilter filter) => Hub.Inventory_GetStockLevelsAsync(filter);

    public Task<StockBalance> GetStockBalanceAsync(Guid productId) => Hub.Inventory_GetStockBalanceAsync(productId);
}
