using Shared.Data.Filters;
using Shared.Data.Models;

namespace Shared.Interfaces;

/// <summary>
/// Stock computed from the allocations of documents whose status moves stock.
/// </summary>
public interface IInventoryService
{
    Task<List<StockLevel>> GetStockLevelsAsync(InventoryFilter filter);
    Task<StockBalance> GetStockBalanceAsync(Guid productId);
}
