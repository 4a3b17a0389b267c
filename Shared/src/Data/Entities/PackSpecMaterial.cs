/*
 * Material and separator products, each with its own unit and quantity; the material type is a
 * free string.
 */
namespace Shared.Data.Entities;

public class PackSpecMaterial : BaseEntity
{
    public Guid? ProductId { get; set; }
    public Guid? UOMId { get; set; }
    public double Quantity { get; set; }
    public Guid? SeparatorProductId { get; set; }
    public Guid? SeparatorUOMId { get; set; }
    public double SeparatorQuantity { get; set; }
    public string? PackSpecMaterialType { get; set; }
}
