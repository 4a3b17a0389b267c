/*
 * A product type code and description, listed by ProductTypeService.
 */
namespace Shared.Data.Entities;

public class ProductType : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
}
