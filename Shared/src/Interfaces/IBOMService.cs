/*
 * Reads the BOMs of one product, with optional navigation properties to include.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IBOMService
{
    Task<List<BOM>> GetByProductIdAsync(Guid productId, params string[]? includes);
}
