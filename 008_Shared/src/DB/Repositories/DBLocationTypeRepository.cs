using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBLocationTypeRepository(IServiceScopeFactory scopeFactory) : DBRepository<LocationType>(scopeFactory), ILocationTypeRepository
{
}
