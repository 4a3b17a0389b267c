/*
 * Binds UOM to the generic DBRepository and adds no queries of its own.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBUOMRepository : DBRepository<UOM>, IUOMRepository
{
    public DBUOMRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
