/*
 * Pairs a product with a handling unit type and a quantity, by ids.
 */
namespace Shared.Data.Entities;

public class ProductHandlingUnitTypeMapping : BaseEntity
{
    public Guid? ProductId { get; set; }
    public Guid? HandlingUnitTypeId { get; set; }
    public double Quantity { get; set; }
}
