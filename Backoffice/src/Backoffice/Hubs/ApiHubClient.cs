/*
 * Backs IApiHubClient, which the container registers as one shared instance.
 */
using Shared.Client.Interfaces;

namespace Backoffice.Hubs;

public class ApiHubClient : IApiHubClient
{
}
