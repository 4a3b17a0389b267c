/*
 * Resolves a data folder for each application type under the user's local application data and
 * creates it, so later reads and writes there find it already in place.
 */
using Shared.Interfaces;
using Shared.Common.Enums;
using Velopack;

namespace Shared.Client.Services;

public class AppHelperService : IAppHelperService
{
    public AppHelperService(ApplicationType applicationType, bool isRunningFromVelopackInstalation, SemanticVersion? currentInstalledVeloPackVersion)
    {
        PermanentDataDirectory = Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EggPacking", applicationType.ToString());
        Directory.CreateDirectory(PermanentDataDirectory);
    }

    public string PermanentDataDirectory { get; }
}
