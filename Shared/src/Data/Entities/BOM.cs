/*
 * Groups BOMLine rows for one product; ProductService's HasBOM filter counts only BOMs not
 * soft-deleted.
 */
namespace Shared.Data.Entities;

public class BOM : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public int BaseQuantity { get; set; }
    public List<BOMLine>? Lines { get; set; }
}
