using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductTypeRepository(IServiceScopeFactory scopeFactory) : DBRepository<ProductType>(scopeFactory), IProductTypeRepository
{
}
