/*
 * Product in a PackSpec with a quantity and a total quantity, each carrying its own unit id.
 */
namespace Shared.Data.Entities;

public class PackSpecProduct : BaseEntity
{
    public Guid? PackSpecId { get; set; }
    public Guid? ProductId { get; set; }
    public double Quantity { get; set; }
    public Guid? QuantityUOMId { get; set; }
    public double TotalQuantity { get; set; }
    public Guid? TotalQuantityUOMId { get; set; }
}
