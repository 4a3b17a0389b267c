namespace Shared.Data.Entities;

/// <summary>
/// A report template (pallet label or document layout); the client keeps these as local files.
/// </summary>
public class ReportFile : BaseEntity
{
    public Guid? ReportTypeId { get; set; }
    public string? Name { get; set; }
    public string? FileName { get; set; }
    public byte[]? Data { get; set; }
}
