/*
 * Pairs an egg grader id with a production system id, with no navigations.
 */
namespace Shared.Data.Entities;

public class EggGraderProductionSystemMapping : BaseEntity
{
    public Guid? EggGraderId { get; set; }
    public Guid? EggProductionSystemId { get; set; }
}
