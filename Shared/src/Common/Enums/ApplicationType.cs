namespace Shared.Common.Enums;

/// <summary>
/// Which program is running; each keeps its data in a folder of its own.
/// </summary>
public enum ApplicationType
{
    Client,
    Backoffice
}
