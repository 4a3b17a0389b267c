using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDriverRepository(IServiceScopeFactory scopeFactory) : DBRepository<Driver>(scopeFactory), IDriverRepository
{
}
