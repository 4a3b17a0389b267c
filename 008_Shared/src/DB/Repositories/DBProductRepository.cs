using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductRepository(IServiceScopeFactory scopeFactory) : DBRepository<Product>(scopeFactory), IProductRepository
{
}
