/*
 * Binds Supplier to the generic DBRepository, with no members beyond the forwarding constructor.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBSupplierRepository : DBRepository<Supplier>, ISupplierRepository
{
    public DBSupplierRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
