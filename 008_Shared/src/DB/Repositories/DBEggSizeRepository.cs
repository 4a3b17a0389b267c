using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBEggSizeRepository(IServiceScopeFactory scopeFactory) : DBRepository<EggSize>(scopeFactory), IEggSizeRepository
{
}
