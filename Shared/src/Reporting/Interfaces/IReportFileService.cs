using Shared.Data.Entities;

namespace Reporting.Interfaces;

/// <summary>The report templates (pallet labels, document layouts) a program prints with.</summary>
public interface IReportFileService
{
    /// <summary>The newest UpdatedAt of the report files held, or null when there are none.</summary>
    Task<DateTime?> GetLastUpdatedAt();
    /// <summary>Stores the given report files over those with the same Id; null elements are skipped.</summary>
    Task SyncManyAsync(List<ReportFile> reportFiles);
    /// <summary>The report files of one ReportType (ReportType.PalletLabels, ReportType.Documents), deleted ones left out.</summary>
    Task<List<ReportFile>> GetByTypeIdAsync(Guid typeId);
}
