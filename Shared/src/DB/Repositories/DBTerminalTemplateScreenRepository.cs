/*
 * Binds TerminalTemplateScreen to the generic DBRepository, so its queries and syncs are exactly
 * those of the base class.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBTerminalTemplateScreenRepository : DBRepository<TerminalTemplateScreen>, ITerminalTemplateScreenRepository
{
    public DBTerminalTemplateScreenRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
