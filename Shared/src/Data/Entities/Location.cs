/*
 * Place in a tree through ParentId, which AppDbContext maps as a self-reference. It carries flags
 * for holding stock and for producing or receiving eggs.
 */
namespace Shared.Data.Entities;

public class Location : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
    public Guid? LocationTypeId { get; set; }
    public Guid? ParentId { get; set; }
    public bool HasStock { get; set; }
    public bool ProducesEggs { get; set; }
    public bool ReceivesEggs { get; set; }
    public string? EggProducerCode { get; set; }
}
