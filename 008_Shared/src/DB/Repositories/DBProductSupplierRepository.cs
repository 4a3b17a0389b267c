using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductSupplierRepository(IServiceScopeFactory scopeFactory) : DBRepository<ProductSupplier>(scopeFactory), IProductSupplierRepository
{
}
