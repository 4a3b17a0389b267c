using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBEggProductionSystemRepository(IServiceScopeFactory scopeFactory) : DBRepository<EggProductionSystem>(scopeFactory), IEggProductionSystemRepository
{
}
