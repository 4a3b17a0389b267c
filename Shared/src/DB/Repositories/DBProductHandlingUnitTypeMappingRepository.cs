/*
 * Binds ProductHandlingUnitTypeMapping to the generic DBRepository, so its reads and syncs work
 * exactly like those of every other table.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductHandlingUnitTypeMappingRepository : DBRepository<ProductHandlingUnitTypeMapping>, IProductHandlingUnitTypeMappingRepository
{
    public DBProductHandlingUnitTypeMappingRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
