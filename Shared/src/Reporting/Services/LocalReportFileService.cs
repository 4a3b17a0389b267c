using System.Text.Json;
using Reporting.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Reporting.Services;

/// <summary>
/// The client's report files, kept as local files: one JSON file per report, named by its Id,
/// in the Reports folder of the application's permanent data folder.
/// </summary>
public class LocalReportFileService : IReportFileService
{
    private readonly string _folder;

    public LocalReportFileService(IAppHelperService appHelperService)
    {
        _folder = Path.Join(appHelperService.PermanentDataDirectory, "Reports");
    }

    public async Task<DateTime?> GetLastUpdatedAt() =>
        (await ReadAllAsync()).Max(r => (DateTime?)r.UpdatedAt);

    public async Task SyncManyAsync(List<ReportFile> reportFiles)
    {
        Directory.CreateDirectory(_folder);
        foreach (var reportFile in reportFiles.Where(r => r?.Id != null))
        {
            await File.WriteAllTextAsync(Path.Join(_folder, $"{reportFile.Id}.json"), JsonSerializer.Serialize(reportFile));
        }
    }

    public async Task<List<ReportFile>> GetByTypeIdAsync(Guid typeId) =>
        (await ReadAllAsync()).Where(r => r.ReportTypeId == typeId && !r.IsDeleted).ToList();

    /// <summary>The report files changed at or after <paramref name="since"/>, or all of them.</summary>
    public async Task<List<ReportFile>> GetUpdatedSinceAsync(DateTime? since, bool includeDeleted) =>
        (await ReadAllAsync()).Where(r => (since == null || r.UpdatedAt >= since) && (includeDeleted || !r.IsDeleted)).ToList();

    private async Task<List<ReportFile>> ReadAllAsync()
    {
        if (!Directory.Exists(_folder))
        {
            return [];
        }
        var reportFiles = new List<ReportFile>();
        foreach (var path in Directory.GetFiles(_folder, "*.json"))
        {
            reportFiles.Add(JsonSerializer.Deserialize<ReportFile>(await File.ReadAllTextAsync(path))!);
        }
        return reportFiles;
    }
}
