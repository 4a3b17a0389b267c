/*
 * Reads units of measure, optionally with includes and soft-deleted rows.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IUOMService
{
    Task<List<UOM>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
}
