/*
 * A screen with a code, a name and an active flag.
 */
namespace Shared.Data.Entities;

public class TerminalScreen : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
    public bool IsActive { get; set; }
}
