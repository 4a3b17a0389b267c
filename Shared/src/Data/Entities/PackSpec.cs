/*
 * A pack spec code and description with a handling unit type id.
 */
namespace Shared.Data.Entities;

public class PackSpec : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
    public Guid? HandlingUnitTypeId { get; set; }
}
