/*
 * Reads vehicles, optionally with includes and soft-deleted rows.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IVehicleService
{
    Task<List<Vehicle>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
}
