/*
 * Pairs an egg grader id with a product id, with no navigations.
 */
namespace Shared.Data.Entities;

public class EggGraderProductMapping : BaseEntity
{
    public Guid? EggGraderId { get; set; }
    public Guid? ProductId { get; set; }
}
