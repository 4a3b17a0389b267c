/*
 * Grader with a type and int lane and track counts, both 0 when unset.
 */
namespace Shared.Data.Entities;

public class EggGrader : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
    public Guid? EggGraderTypeId { get; set; }
    public EggGraderType? EggGraderType { get; set; }
    public int NumLanes { get; set; }
    public int NumTracks { get; set; }
}
