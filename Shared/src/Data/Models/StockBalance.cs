namespace Shared.Data.Models;

/// <summary>
/// A product's stock totals in its own unit: what is in stock, what open documents will bring in
/// or take out, and what is left to use.
/// </summary>
public class StockBalance
{
    public double Stock { get; set; }
    public double Incoming { get; set; }
    public double Outgoing { get; set; }
    public double Available { get; set; }
}
