/*
 * Binds ProductPackaging to the generic DBRepository, with every query and write inherited from
 * the base class.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductPackagingRepository : DBRepository<ProductPackaging>, IProductPackagingRepository
{
    public DBProductPackagingRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
