using Shared.Data.Entities;

namespace Shared.Data.Models;

/// <summary>
/// Stock of one product at one location, lot and handling unit, in the unit it was moved in.
/// </summary>
public class StockLevel
{
    public Product? Product { get; set; }
    public Location? Location { get; set; }
    public Lot? Lot { get; set; }
    public HandlingUnit? HandlingUnit { get; set; }
    public UOM? UOM { get; set; }
    public double UOMFactor { get; set; }
    public double Quantity { get; set; }
    public double Available { get; set; }
}
