/*
 * Stores EggSize rows through the DBRepository base and adds nothing; the scope factory goes
 * straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBEggSizeRepository : DBRepository<EggSize>, IEggSizeRepository
{
    public DBEggSizeRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
