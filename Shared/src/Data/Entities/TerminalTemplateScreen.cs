/*
 * Places a screen in a template at an integer SortOrder.
 */
namespace Shared.Data.Entities;

public class TerminalTemplateScreen : BaseEntity
{
    public Guid? TerminalTemplateId { get; set; }
    public Guid? TerminalScreenId { get; set; }
    public int SortOrder { get; set; }
}
