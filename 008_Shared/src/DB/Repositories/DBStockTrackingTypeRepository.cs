using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBStockTrackingTypeRepository(IServiceScopeFactory scopeFactory) : DBRepository<StockTrackingType>(scopeFactory), IStockTrackingTypeRepository
{
}
