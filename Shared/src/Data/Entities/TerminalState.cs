/*
 * A free-text state stored against one terminal id.
 */
namespace Shared.Data.Entities;

public class TerminalState : BaseEntity
{
    public Guid? TerminalId { get; set; }
    public string? State { get; set; }
}
