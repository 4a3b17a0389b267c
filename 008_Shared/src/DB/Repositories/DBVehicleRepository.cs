using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBVehicleRepository(IServiceScopeFactory scopeFactory) : DBRepository<Vehicle>(scopeFactory), IVehicleRepository
{
}
