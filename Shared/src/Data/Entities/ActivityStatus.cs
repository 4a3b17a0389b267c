/*
 * A code and description pair, mapped to the table named in AppDbContext.
 */
namespace Shared.Data.Entities;

public class ActivityStatus : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
}
