/*
 * One BOM component: ProductQuantity of ProductId in UOMId, joined to its BOM by BOMId.
 */
namespace Shared.Data.Entities;

public class BOMLine : BaseEntity
{
    public Guid? BOMId { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public double ProductQuantity { get; set; }
    public Guid? UOMId { get; set; }
    public UOM? UOM { get; set; }
}
