/*
 * Product, lot and quantity recorded against a ProductionRun, with its own state id.
 */
namespace Shared.Data.Entities;

public class ProductionRunProduction : BaseEntity
{
    public Guid? ProductionRunId { get; set; }
    public Guid? ProductId { get; set; }
    public Guid? LotId { get; set; }
    public Guid? ProductionStateId { get; set; }
    public double Quantity { get; set; }
}
