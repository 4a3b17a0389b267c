/*
 * Reads handling-unit types; HandlingUnitType.Pallet gives the code of the pallet type.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IHandlingUnitTypeService
{
    Task<List<HandlingUnitType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
}
