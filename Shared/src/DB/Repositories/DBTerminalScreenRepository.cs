/*
 * Binds TerminalScreen to the generic DBRepository, taking every read and write from the base
 * class unchanged.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBTerminalScreenRepository : DBRepository<TerminalScreen>, ITerminalScreenRepository
{
    public DBTerminalScreenRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
