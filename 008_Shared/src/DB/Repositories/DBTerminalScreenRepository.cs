using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBTerminalScreenRepository(IServiceScopeFactory scopeFactory) : DBRepository<TerminalScreen>(scopeFactory), ITerminalScreenRepository
{
}
