namespace Reporting.Services;

/// <summary>Registered only; no code calls it.</summary>
public class ReportTypeService
{
}
