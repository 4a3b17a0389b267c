/*
 * Binds ProductSupplier to the generic DBRepository, inheriting all of its reads and writes
 * without change.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductSupplierRepository : DBRepository<ProductSupplier>, IProductSupplierRepository
{
    public DBProductSupplierRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
