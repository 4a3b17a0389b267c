/*
 * Binds Vehicle to the generic DBRepository and adds no queries of its own.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBVehicleRepository : DBRepository<Vehicle>, IVehicleRepository
{
    public DBVehicleRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
