using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBPackSpecProductRepository(IServiceScopeFactory scopeFactory) : DBRepository<PackSpecProduct>(scopeFactory), IPackSpecProductRepository
{
}
