/*
 * A stock tracking code and description; Product requires one.
 */
namespace Shared.Data.Entities;

public class StockTrackingType : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
}
