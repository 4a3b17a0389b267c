/*
 * Named packaging of a product; its lines stay null until they are loaded or assigned.
 */
namespace Shared.Data.Entities;

public class ProductPackaging : BaseEntity
{
    public Guid? ProductId { get; set; }
    public string? Code { get; set; }
    public string? Description { get; set; }
    public List<ProductPackagingLine>? ProductPackagingLines { get; set; }
}
