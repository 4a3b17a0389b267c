/*
 * Binds PackSpecProduct to the generic DBRepository, so every read and write comes from the base
 * class unchanged.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBPackSpecProductRepository : DBRepository<PackSpecProduct>, IPackSpecProductRepository
{
    public DBPackSpecProductRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
