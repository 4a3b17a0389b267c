using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBTerminalStateRepository(IServiceScopeFactory scopeFactory) : DBRepository<TerminalState>(scopeFactory), ITerminalStateRepository
{
}
