namespace Shared.Client.Models;

/// <summary>
/// Defines the application mode
/// </summary>
public enum ApplicationMode
{
    /// <summary>
    /// Backoffice mode
    /// </summary>
    Backoffice,
    
    /// <summary>
    /// Touch mode
    /// </summary>
    Touch
}
