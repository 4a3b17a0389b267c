/*
 * A code and description, stored in table Series rather than SeriesSet.
 */
namespace Shared.Data.Entities;

public class Series : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
}
