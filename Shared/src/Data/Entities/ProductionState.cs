/*
 * A code and description lookup listed by ProductionStateService.
 */
namespace Shared.Data.Entities;

public class ProductionState : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
}
