using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class VehicleService(IVehicleRepository repository) : IVehicleService
{
    public Task<List<Vehicle>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        repository.GetAllAsync(includes, includeDeleted);
}
