/*
 * Declares Series storage with only the shared IRepository calls.
 */
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface ISeriesRepository : IRepository<Series>
{
}
