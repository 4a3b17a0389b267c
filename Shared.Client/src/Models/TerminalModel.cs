using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Entities;

namespace Shared.Client.Models;

/// <summary>
/// A terminal's configuration as the terminal configuration screen edits it.
/// </summary>
public partial class TerminalModel : ObservableObject
{
    // Columns the screen does not edit go back to GetTerminal from here.
    private readonly Terminal _terminal;

    public TerminalModel(Terminal terminal)
    {
        _terminal = terminal;
        Id = terminal.Id;
        Code = terminal.Code;
        Name = terminal.Name;
        LabelPrinter = terminal.LabelPrinter;
        DocumentPrinter = terminal.DocumentPrinter;
        LabelPrinterTerminalId = terminal.LabelPrinterTerminalId;
        DocumentPrinterTerminalId = terminal.DocumentPrinterTerminalId;
        NumCopies = terminal.NumCopies;
    }

    public Guid? Id { get; }

    [ObservableProperty]
    public partial string? Code { get; set; }

    [ObservableProperty]
    public partial string? Name { get; set; }

    /// <summary>
    /// Name of the printer for pallet labels.
    /// </summary>
    [ObservableProperty]
    public partial string? LabelPrinter { get; set; }

    /// <summary>
    /// Name of the printer for documents.
    /// </summary>
    [ObservableProperty]
    public partial string? DocumentPrinter { get; set; }

    /// <summary>
    /// The terminal whose label printer this terminal uses, if not its own.
    /// </summary>
    [ObservableProperty]
    public partial Guid? LabelPrinterTerminalId { get; set; }

    /// <summary>
    /// The terminal whose document printer this terminal uses, if not its own.
    /// </summary>
    [ObservableProperty]
    public partial Guid? DocumentPrinterTerminalId { get; set; }

    [ObservableProperty]
    public partial int NumCopies { get; set; }

    public Terminal GetTerminal()
    {
        return new Terminal()
        {
            Id = Id,
            CreatedAt = _terminal.CreatedAt,
            CreatedByUserId = _terminal.CreatedByUserId,
            UpdatedAt = _terminal.UpdatedAt,
            UpdatedByUserId = _terminal.UpdatedByUserId,
            IsDeleted = _terminal.IsDeleted,
            Code = Code,
            Name = Name,
            SeriesId = _terminal.SeriesId,
            LocationId = _terminal.LocationId,
            TerminalTemplateId = _terminal.TerminalTemplateId,
            TerminalTypeId = _terminal.TerminalTypeId,
            LabelPrinter = LabelPrinter,
            DocumentPrinter = DocumentPrinter,
            LabelPrinterTerminalId = LabelPrinterTerminalId,
            DocumentPrinterTerminalId = DocumentPrinterTerminalId,
            NumCopies = NumCopies,
        };
    }
}
