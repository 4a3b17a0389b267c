/*
 * Production system whose Code is an int, unlike the string codes elsewhere.
 */
namespace Shared.Data.Entities;

public class EggProductionSystem : BaseEntity
{
    public int Code { get; set; }
    public string? Name { get; set; }
}
