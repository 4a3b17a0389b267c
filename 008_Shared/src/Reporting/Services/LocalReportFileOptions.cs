namespace Reporting.Services;

/// <summary>Where LocalReportFileService keeps its files (BarnEntry: PermanentDataDirectory/Reports).</summary>
public record LocalReportFileOptions(string Folder);
