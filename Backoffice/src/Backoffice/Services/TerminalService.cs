/*
 * Reads terminals by id and saves them by forwarding each call to the API client's hub, with no
 * caching here.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class TerminalService : ITerminalService
{
    private readonly IApiClient _apiClient;

    public TerminalService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    /// <summary>
    /// Read from the client on each call, so it follows the client's current hub.
    /// </summary>
    private IApiHub Hub => _apiClient.Hub;

    public Task<Terminal?> FindByIdAsync(Guid id, params string[]? includes) => Hub.Terminal_FindByIdAsync(id, includes);

    /// <summary>
    /// The task's result is the terminal the hub sends back, not the instance passed in.
    /// </summary>
    public Task<Terminal> SaveAsync(Terminal terminal) => Hub.Terminal_SaveAsync(terminal);
}
