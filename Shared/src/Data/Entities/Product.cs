/*
 * Catalogue item with a reference and description, linked to type, category, unit, egg system,
 * grade, size, activity status and stock tracking. ProductService matches Reference against rows
 * that are not soft-deleted.
 */
namespace Shared.Data.Entities;

public class Product : BaseEntity
{
    public string? Reference { get; set; }
    public string? Description { get; set; }
    public Guid? ProductTypeId { get; set; }
    public ProductType? ProductType { get; set; }
    public Guid? ProductCategoryId { get; set; }
    public Guid? UOMId { get; set; }
    public UOM? UOM { get; set; }
    public Guid? EggProductionSystemId { get; set; }
    public EggProductionSystem? EggProductionSystem { get; set; }
    public Guid? EggGradeId { get; set; }
    public Guid? EggSizeId { get; set; }
    public Guid? ActivityStatusId { get; set; }
    /// <summary>
    /// Nullable in C#, but AppDbContext marks it required.
    /// </summary>
    public Guid? StockTrackingTypeId { get; set; }
    public StockTrackingType? StockTrackingType { get; set; }
    public bool HasQualityControl { get; set; }
    /// <summary>
    /// ProductService's HasBOM filter checks this list and counts only BOMs that are not
    /// soft-deleted.
    /// </summary>
    public List<BOM>? BOMs { get; set; }
    public List<ProductPackaging>? ProductPackagings { get; set; }
}
