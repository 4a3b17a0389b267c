/*
 * Reads drivers, optionally with includes and soft-deleted rows.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IDriverService
{
    Task<List<Driver>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
}
