/*
 * Pairs a product id with an egg size id, without navigations.
 */
namespace Shared.Data.Entities;

public class ProductEggSizeMapping : BaseEntity
{
    public Guid? ProductId { get; set; }
    public Guid? EggSizeId { get; set; }
}
