using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductPackagingRepository(IServiceScopeFactory scopeFactory) : DBRepository<ProductPackaging>(scopeFactory), IProductPackagingRepository
{
}
