/*
 * Line of a ProductPackaging with a product, unit and quantity, joined by ProductPackagingId.
 */
namespace Shared.Data.Entities;

public class ProductPackagingLine : BaseEntity
{
    public Guid? ProductPackagingId { get; set; }
    public Guid? ProductId { get; set; }
    public Guid? UOMId { get; set; }
    public double Quantity { get; set; }
}
