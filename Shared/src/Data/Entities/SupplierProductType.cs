/*
 * Pairs a supplier id with a product type id.
 */
namespace Shared.Data.Entities;

public class SupplierProductType : BaseEntity
{
    public Guid? SupplierId { get; set; }
    public Guid? ProductTypeId { get; set; }
}
