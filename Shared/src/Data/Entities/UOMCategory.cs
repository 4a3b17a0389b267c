/*
 * A unit category code and name, held as a lookup row.
 */
namespace Shared.Data.Entities;

public class UOMCategory : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
}
