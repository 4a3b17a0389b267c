/*
 * A grader type code and name, referenced by EggGrader.EggGraderType.
 */
namespace Shared.Data.Entities;

public class EggGraderType : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
}
