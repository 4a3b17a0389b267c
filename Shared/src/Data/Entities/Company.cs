/*
 * Company details with a country id held as a bare Guid, with no navigation.
 */
namespace Shared.Data.Entities;

public class Company : BaseEntity
{
    public string? Name { get; set; }
    public string? TaxNumber { get; set; }
    public string? Address { get; set; }
    public Guid? CountryId { get; set; }
}
