/*
 * Binds StockTrackingType to the generic DBRepository, inheriting all of its reads and writes
 * without change.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBStockTrackingTypeRepository : DBRepository<StockTrackingType>, IStockTrackingTypeRepository
{
    public DBStockTrackingTypeRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
