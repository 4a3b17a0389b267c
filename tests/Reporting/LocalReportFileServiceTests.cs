/*
 * Checks that LocalReportFileService keeps report files in a Reports folder under the app's
 * permanent data directory and reads them back by type. Two SyncManyAsync batches are applied in
 * order. The second batch updates the first entry by Id and adds a deleted PalletLabels entry and
 * a Documents entry. The test then expects only the live PalletLabels entry back, the newest
 * UpdatedAt as the last update, and three files on disk.
 */
using ApiServer;
using Reporting.Services;
using Shared.Data.Entities;

namespace Tests.Reporting;

public class LocalReportFileServiceTests
{
    [Fact]
    public async Task Report_files_are_kept_one_file_each_and_read_back_by_type()
    {
        var appHelper = new ServerDataFolder(Directory.CreateTempSubdirectory("eggpacking-app-").FullName);
        var folder = Path.Join(appHelper.PermanentDataDirectory, "Reports");
        var service = new LocalReportFileService(appHelper);
        var id = Guid.NewGuid();
        DateTime t1 = new(2024, 1, 1), t2 = t1.AddDays(1);
        // Before any sync the store holds nothing, so the last update time is null.
        Assert.Null(await service.GetLastUpdatedAt());

        // The null element checks that a batch containing null is accepted without the call
        // failing.
        await service.SyncManyAsync([new ReportFile { Id = id, ReportTypeId = ReportType.PalletLabels, Name = "old", UpdatedAt = t1 }, null!]);
        await service.SyncManyAsync([
            new ReportFile { Id = id, ReportTypeId = ReportType.PalletLabels, Name = "label", Data = [1, 2], UpdatedAt = t2 },
            new ReportFile { Id = Guid.NewGuid(), ReportTypeId = ReportType.PalletLabels, IsDeleted = true, UpdatedAt = t1 },
            new ReportFile { Id = Guid.NewGuid(), ReportTypeId = ReportType.Documents, UpdatedAt = t1 }]);

        var labels = await service.GetByTypeIdAsync(ReportType.PalletLabels);
        Assert.Equal("label", Assert.Single(labels).Name);
        Assert.Equal([1, 2], labels[0].Data!);
        Assert.Equal(t2, await service.GetLastUpdatedAt());
        // Three files are expected: one for the updated entry under its reused Id, one for the
        // deleted entry and one for the Documents entry. The deleted entry still keeps its file,
        // although GetByTypeIdAsync leaves it out.
        Assert.Equal(3, Directory.GetFiles(folder).Length);
        Directory.Delete(appHelper.PermanentDataDirectory, true);
    }
}
