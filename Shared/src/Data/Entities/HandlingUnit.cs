/*
 * Handling unit of a type, with a series id, an int counter, a label code and a location id.
 */
namespace Shared.Data.Entities;

public class HandlingUnit : BaseEntity
{
    public Guid? HandlingUnitTypeId { get; set; }
    public HandlingUnitType? HandlingUnitType { get; set; }
    public Guid? SeriesId { get; set; }
    public int Counter { get; set; }
    public string? LabelCode { get; set; }
    public Guid? LocationId { get; set; }
}
