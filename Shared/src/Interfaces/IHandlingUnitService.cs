/*
 * Fetches handling units by a collection of ids.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IHandlingUnitService
{
    Task<List<HandlingUnit>> GetByIdsAsync(IEnumerable<Guid> ids);
}
