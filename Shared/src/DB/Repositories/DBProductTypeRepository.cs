/*
 * Binds ProductType to the generic DBRepository, with no members beyond the forwarding
 * constructor.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductTypeRepository : DBRepository<ProductType>, IProductTypeRepository
{
    public DBProductTypeRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
