/*
 * Pairs a product id with a supplier id, without navigations.
 */
namespace Shared.Data.Entities;

public class ProductSupplier : BaseEntity
{
    public Guid? ProductId { get; set; }
    public Guid? SupplierId { get; set; }
}
