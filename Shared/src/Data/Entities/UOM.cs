/*
 * Unit with a double Factor, a category id and a system-base-unit flag.
 */
namespace Shared.Data.Entities;

public class UOM : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
    public double Factor { get; set; }
    public Guid? UOMCategoryId { get; set; }
    public bool IsSystemBaseUnit { get; set; }
}
