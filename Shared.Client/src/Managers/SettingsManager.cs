/*
 * Loads the client settings by deserializing settings.json from the permanent data directory that
 * IAppHelperService supplies, and fails when the file is absent.
 */
using System.Text.Json;
using Shared.Interfaces;

namespace Shared.Client.Managers;

/// <summary>
/// Reads settings.json from the application's permanent data folder.
/// </summary>
public class SettingsManager
{
    private readonly IAppHelperService _appHelperService;

    public SettingsManager(IAppHelperService appHelperService)
    {
        _appHelperService = appHelperService;
    }

    public string SettingsFilePath => Path.Join(_appHelperService.PermanentDataDirectory, "settings.json");

    public Settings LoadSettings()
    {
        // A missing file throws instead of yielding default settings with an empty ServerUrl.
        if (!File.Exists(SettingsFilePath))
            throw new FileNotFoundException($"Settings file not found: {SettingsFilePath}");

        return JsonSerializer.Deserialize<Settings>(File.ReadAllText(SettingsFilePath))!;
    }
}
