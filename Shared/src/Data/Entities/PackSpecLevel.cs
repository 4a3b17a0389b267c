/*
 * Numbered level of a PackSpec with a quantity, joined by PackSpecId.
 */
namespace Shared.Data.Entities;

public class PackSpecLevel : BaseEntity
{
    public Guid? PackSpecId { get; set; }
    public int LevelNumber { get; set; }
    public double Quantity { get; set; }
}
