/*
 * A country code and name, stored in the Countries table.
 */
namespace Shared.Data.Entities;

public class Country : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
}
