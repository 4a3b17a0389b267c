/*
 * A terminal type code and name, held as a lookup row.
 */
namespace Shared.Data.Entities;

public class TerminalType : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
}
