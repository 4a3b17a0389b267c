/*
 * Binds TerminalTemplate to the generic DBRepository, taking every read and write from the base
 * class unchanged.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBTerminalTemplateRepository : DBRepository<TerminalTemplate>, ITerminalTemplateRepository
{
    public DBTerminalTemplateRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
