using Shared.Data.Entities;

namespace Shared.Client.Wpf.Models;

/// <summary>
/// A product to put into production on the grader: what ProductionAddProductWindow returns.
/// </summary>
public class ProductionProductModel
{
    /// <summary>
    /// The grader's supply id; 0 until the grader has it.
    /// </summary>
    public ulong TelvorixId { get; set; }
    public DateTime StartDate { get; set; }
    public Product? Product { get; set; }
    public BOM? BOM { get; set; }
    public double Quantity { get; set; }
    public List<string> Lanes { get; set; } = new();
    public List<string> Zones { get; set; } = new();
    public ProductionState? ProductionState { get; set; }
}
