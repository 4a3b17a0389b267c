/*
 * Filter for handling-unit queries, with an optional series id.
 */
namespace Shared.Data.Filters;

public class HandlingUnitFilter
{
    public Guid? SeriesId { get; set; }
}
