namespace Shared.Data.Filters;

public class LocationFilter
{
    public bool? HasStock { get; set; }
    public bool? ProducesEggs { get; set; }
    /// <summary>Only the direct children of this location.</summary>
    public Guid? ParentId { get; set; }
}
