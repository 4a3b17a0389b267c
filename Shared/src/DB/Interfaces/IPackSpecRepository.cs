/*
 * Declares PackSpec storage with only the shared IRepository calls.
 */
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface IPackSpecRepository : IRepository<PackSpec>
{
}
