/*
 * Filter for stock-level queries, with optional location, product and handling-unit ids.
 */
namespace Shared.Data.Filters;

public class InventoryFilter
{
    public Guid? LocationId { get; set; }
    public Guid? ProductId { get; set; }
    public Guid? HandlingUnitId { get; set; }
}
