/*
 * Lists vehicles by passing the optional navigation includes and the soft-deleted flag straight to
 * the injected repository, with no filtering of its own.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class VehicleService : IVehicleService
{
    private readonly IVehicleRepository _repository;

    public VehicleService(IVehicleRepository repository)
    {
        _repository = repository;
    }

    public Task<List<Vehicle>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
