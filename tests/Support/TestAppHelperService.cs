using Shared.Interfaces;

namespace Tests.Support;

/// <summary>
/// A permanent data folder of its own in the temp folder, in place of the user's.
/// </summary>
public sealed class TestAppHelperService : IAppHelperService
{
    public string PermanentDataDirectory { get; } = Directory.CreateDirectory(Path.Join(Path.GetTempPath(), $"eggpacking-app-{Guid.NewGuid():N}")).FullName;
}
