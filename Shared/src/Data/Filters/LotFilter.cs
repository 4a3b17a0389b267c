/*
 * Filter for lot queries, with an optional series id.
 */
namespace Shared.Data.Filters;

public class LotFilter
{
    public Guid? SeriesId { get; set; }
}
