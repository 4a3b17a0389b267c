using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBTerminalTemplateScreenRepository(IServiceScopeFactory scopeFactory) : DBRepository<TerminalTemplateScreen>(scopeFactory), ITerminalTemplateScreenRepository
{
}
