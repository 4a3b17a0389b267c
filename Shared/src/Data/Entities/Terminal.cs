/*
 * Terminal settings: series, location, template, type, label and document printer names, and copy
 * count. TerminalService sets its timestamps on save.
 */
namespace Shared.Data.Entities;

public class Terminal : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
    public Guid? SeriesId { get; set; }
    public Guid? LocationId { get; set; }
    public Guid? TerminalTemplateId { get; set; }
    public Guid? TerminalTypeId { get; set; }
    public string? LabelPrinter { get; set; }
    public string? DocumentPrinter { get; set; }
    /// <summary>
    /// Both printer-terminal ids point at other Terminal rows, mapped as self-references in
    /// AppDbContext.
    /// </summary>
    public Guid? DocumentPrinterTerminalId { get; set; }
    public Guid? LabelPrinterTerminalId { get; set; }
    public int NumCopies { get; set; }
}
