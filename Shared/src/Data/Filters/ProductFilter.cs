/*
 * Criteria for the product search in IProductService.GetAllAsync; each property is nullable, so
 * one that is not set is null.
 */
namespace Shared.Data.Filters;

public class ProductFilter
{
    public Guid? EggProductionSystemId { get; set; }
    public List<Guid>? ProductTypeIds { get; set; }
    public List<Guid>? ExcludedProductIds { get; set; }
    public bool? HasBOM { get; set; }
}
