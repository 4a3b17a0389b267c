/*
 * A lot type code and description, listed by LotTypeService.
 */
namespace Shared.Data.Entities;

public class LotType : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
}
