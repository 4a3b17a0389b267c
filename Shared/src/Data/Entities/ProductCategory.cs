/*
 * A product category code and description, held as a lookup row.
 */
namespace Shared.Data.Entities;

public class ProductCategory : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
}
