using Shared.Client.Models;

namespace Shared.Client.Managers;

/// <summary>
/// Who and where the running program is: its terminal and its mode.
/// </summary>
public class SessionManager
{
    public Guid? TerminalId { get; set; }

    public ApplicationMode? ApplicationMode { get; set; }
}
