/*
 * Declares ProductEggSizeMapping storage with only the shared IRepository calls.
 */
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface IProductEggSizeMappingRepository : IRepository<ProductEggSizeMapping>
{
}
