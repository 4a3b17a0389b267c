/*
 * Binds Terminal to the generic DBRepository and adds no queries of its own.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBTerminalRepository : DBRepository<Terminal>, ITerminalRepository
{
    public DBTerminalRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
