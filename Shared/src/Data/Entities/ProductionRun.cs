/*
 * Production run with a code, a state id and optional start and end dates.
 */
namespace Shared.Data.Entities;

public class ProductionRun : BaseEntity
{
    public string? Code { get; set; }
    public Guid? ProductionStateId { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}
