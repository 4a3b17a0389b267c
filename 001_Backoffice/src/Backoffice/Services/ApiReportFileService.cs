using Reporting.Interfaces;
using Shared.Client.Interfaces;
using Shared.Data.Entities;

namespace Backoffice.Services;

/// <summary>
/// The report files the API server keeps.
/// </summary>
public class ApiReportFileService(IApiClient apiClient) : IReportFileService
{
    public async Task<DateTime?> GetLastUpdatedAt() =>
        (await apiClient.Hub.ReportFile_GetAllAsync(true)).Max(r => (DateTime?)r.UpdatedAt);

    public Task SyncManyAsync(List<ReportFile> reportFiles) => apiClient.Hub.ReportFile_SyncManyAsync(reportFiles);

    public Task<List<ReportFile>> GetByTypeIdAsync(Guid typeId) => apiClient.Hub.ReportFile_GetByTypeIdAsync(typeId);
}
