/*
 * Supplier details with a country id and its product types, joined through SupplierProductType.
 */
namespace Shared.Data.Entities;

public class Supplier : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
    public string? TaxNumber { get; set; }
    public string? Address { get; set; }
    public Guid? CountryId { get; set; }
    public List<SupplierProductType>? SupplierProductTypes { get; set; }
}
