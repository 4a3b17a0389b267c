/*
 * Stores Driver rows through the DBRepository base and adds nothing; the scope factory goes
 * straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDriverRepository : DBRepository<Driver>, IDriverRepository
{
    public DBDriverRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
