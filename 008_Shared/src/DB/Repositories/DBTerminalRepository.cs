using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBTerminalRepository(IServiceScopeFactory scopeFactory) : DBRepository<Terminal>(scopeFactory), ITerminalRepository
{
}
