/*
 * Reads lot types, optionally with includes and soft-deleted rows.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface ILotTypeService
{
    Task<List<LotType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
}
