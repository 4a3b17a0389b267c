namespace Shared.Data.Entities;

/// <summary>
/// Columns every table has: the key, the sync timestamp and the soft-delete flag.
/// </summary>
public abstract class BaseEntity
{
    public Guid? Id { get; set; }
    public DateTime CreatedAt { get; set; }
    public Guid? CreatedByUserId { get; set; }
    public DateTime UpdatedAt { get; set; }
    public Guid? UpdatedByUserId { get; set; }
    public bool IsDeleted { get; set; }
}
