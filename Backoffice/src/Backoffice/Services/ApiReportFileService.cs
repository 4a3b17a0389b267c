/*
 * Forwards report file reads and syncs to the shared API client's hub.
 */
using Reporting.Interfaces;
using Shared.Client.Interfaces;
using Shared.Data.Entities;

namespace Backoffice.Services;

/// <summary>
/// The report files the API server keeps.
/// </summary>
public class ApiReportFileService : IReportFileService
{
    private readonly IApiClient _apiClient;

    public ApiReportFileService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    /// <summary>
    /// Fetches every report file, passing true through to the hub, and takes the latest UpdatedAt.
    /// Casting to DateTime? makes Max return null on an empty list instead of throwing.
    /// </summary>
    public async Task<DateTime?> GetLastUpdatedAt() =>
        (await _apiClient.Hub.ReportFile_GetAllAsync(true)).Max(r => (DateTime?)r.UpdatedAt);

    public Task SyncManyAsync(List<ReportFile> reportFiles) => _apiClient.Hub.ReportFile_SyncManyAsync(reportFiles);

    public Task<List<ReportFile>> GetByTypeIdAsync(Guid typeId) => _apiClient.Hub.ReportFile_GetByTypeIdAsync(typeId);
}
