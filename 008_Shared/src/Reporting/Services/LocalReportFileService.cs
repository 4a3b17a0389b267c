using System.Text.Json;
using Reporting.Interfaces;
using Shared.Data.Entities;

namespace Reporting.Services;

/// <summary>
/// The client's report files, kept as local files: one JSON file per report, named by its Id,
/// in the folder the options give.
/// </summary>
public class LocalReportFileService : IReportFileService
{
    private readonly string _folder;

    public LocalReportFileService(LocalReportFileOptions options)
    {
        _folder = options.Folder;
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
