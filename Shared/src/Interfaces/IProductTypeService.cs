/*
 * Reads product types, optionally with includes and soft-deleted rows.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IProductTypeService
{
    Task<List<ProductType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
}
