/*
 * Declares HandlingUnitType storage with only the shared IRepository calls.
 */
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface IHandlingUnitTypeRepository : IRepository<HandlingUnitType>
{
}
