namespace Shared.Client.Interfaces;

/// <summary>
/// The link to the API server. Hub forwards each call to the server's hub method of the same name.
/// </summary>
public interface IApiClient
{
    IApiHub Hub { get; }

    bool IsConnected { get; }

    /// <summary>Raised after connecting and after each reconnect.</summary>
    event Action Connected;

    Task ConnectAsync(CancellationToken cancellationToken = default);
}
