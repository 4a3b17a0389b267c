using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBPackSpecLevelRepository(IServiceScopeFactory scopeFactory) : DBRepository<PackSpecLevel>(scopeFactory), IPackSpecLevelRepository
{
}
