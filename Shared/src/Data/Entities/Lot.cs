/*
 * Lot with a code, type, series and product. Its lay date and egg producer code are both optional.
 */
namespace Shared.Data.Entities;

public class Lot : BaseEntity
{
    public string? Code { get; set; }
    public Guid? LotTypeId { get; set; }
    public LotType? LotType { get; set; }
    public Guid? SeriesId { get; set; }
    public Series? Series { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public DateTime? LayDate { get; set; }
    public string? EggProducerCode { get; set; }
}
