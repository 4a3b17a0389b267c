using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductPackagingLineRepository(IServiceScopeFactory scopeFactory) : DBRepository<ProductPackagingLine>(scopeFactory), IProductPackagingLineRepository
{
}
