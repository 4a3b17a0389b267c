namespace Shared.Client.Interfaces;

/// <summary>
/// Calls the server makes on a client.
/// </summary>
public interface IApiHubClient
{
}
