using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBHandlingUnitTypeRepository(IServiceScopeFactory scopeFactory) : DBRepository<HandlingUnitType>(scopeFactory), IHandlingUnitTypeRepository
{
}
