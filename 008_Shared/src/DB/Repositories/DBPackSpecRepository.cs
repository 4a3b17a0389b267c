using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBPackSpecRepository(IServiceScopeFactory scopeFactory) : DBRepository<PackSpec>(scopeFactory), IPackSpecRepository
{
}
