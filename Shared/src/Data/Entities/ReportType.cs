namespace Shared.Data.Entities;

/// <summary>
/// The kinds of report template, looked up by these fixed ids.
/// </summary>
public class ReportType
{
    public static readonly Guid PalletLabels = new("5d0c1b7e-2f64-4b7a-9c8e-1a2b3c4d5e01");
    public static readonly Guid Documents = new("5d0c1b7e-2f64-4b7a-9c8e-1a2b3c4d5e02");
}
