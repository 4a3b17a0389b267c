/*
 * Ties a quantity of a product and lot, in one unit, to a DocumentLine, with origin and
 * destination locations and handling units.
 */
namespace Shared.Data.Entities;

public class DocumentLineAllocation : BaseEntity
{
    public Guid? DocumentLineId { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public Guid? LotId { get; set; }
    public Lot? Lot { get; set; }
    public Guid? UOMId { get; set; }
    public UOM? UOM { get; set; }
    public double Quantity { get; set; }
    public Guid? OriginLocationId { get; set; }
    public Location? OriginLocation { get; set; }
    public Guid? DestinationLocationId { get; set; }
    public Location? DestinationLocation { get; set; }
    /// <summary>
    /// The handling-unit ends are optional like every other link here, because each id is a
    /// nullable Guid.
    /// </summary>
    public Guid? OriginHandlingUnitId { get; set; }
    public HandlingUnit? OriginHandlingUnit { get; set; }
    public Guid? DestinationHandlingUnitId { get; set; }
    public HandlingUnit? DestinationHandlingUnit { get; set; }
}
