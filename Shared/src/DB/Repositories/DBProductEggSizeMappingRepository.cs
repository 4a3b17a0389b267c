/*
 * Binds ProductEggSizeMapping to the generic DBRepository, adding nothing beyond forwarding the
 * scope factory to the base constructor.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductEggSizeMappingRepository : DBRepository<ProductEggSizeMapping>, IProductEggSizeMappingRepository
{
    public DBProductEggSizeMappingRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
