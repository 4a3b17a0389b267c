using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductHandlingUnitTypeMappingRepository(IServiceScopeFactory scopeFactory) : DBRepository<ProductHandlingUnitTypeMapping>(scopeFactory), IProductHandlingUnitTypeMappingRepository
{
}
