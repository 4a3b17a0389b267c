using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductEggSizeMappingRepository(IServiceScopeFactory scopeFactory) : DBRepository<ProductEggSizeMapping>(scopeFactory), IProductEggSizeMappingRepository
{
}
