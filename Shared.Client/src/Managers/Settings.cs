namespace Shared.Client.Managers;

/// <summary>
/// The contents of settings.json.
/// </summary>
public class Settings
{
    public string ServerUrl { get; set; } = "";
    public string TerminalId { get; set; } = "";
}
