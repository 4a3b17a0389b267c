using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBTerminalTemplateRepository(IServiceScopeFactory scopeFactory) : DBRepository<TerminalTemplate>(scopeFactory), ITerminalTemplateRepository
{
}
