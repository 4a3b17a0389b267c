/*
 * Version entity: a version string and the time it was applied, which may be null.
 */
namespace Shared.Data.Entities;

public class VersionInfo : BaseEntity
{
    public string? Version { get; set; }
    public DateTime? AppliedOn { get; set; }
}
