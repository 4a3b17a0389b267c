/*
 * Declares no members; ServiceConfiguration registers it as the singleton IApiHubClient.
 */
using Shared.Client.Interfaces;

namespace BarnEntry.Hubs;

public class ApiHubClient : IApiHubClient
{
}
