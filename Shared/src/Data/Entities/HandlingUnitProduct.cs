/*
 * Quantity of one product on one handling unit, linked by ids only.
 */
namespace Shared.Data.Entities;

public class HandlingUnitProduct : BaseEntity
{
    public Guid? HandlingUnitId { get; set; }
    public Guid? ProductId { get; set; }
    public double Quantity { get; set; }
}
