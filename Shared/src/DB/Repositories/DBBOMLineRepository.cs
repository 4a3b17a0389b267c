/*
 * Stores BOMLine rows through the DBRepository base and adds nothing; the scope factory goes
 * straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBBOMLineRepository : DBRepository<BOMLine>, IBOMLineRepository
{
    public DBBOMLineRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
