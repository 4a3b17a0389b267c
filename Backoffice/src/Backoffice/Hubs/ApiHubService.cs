/*
 * Resolved anew on each request, because the container registers it as transient.
 */
namespace Backoffice.Hubs;

public class ApiHubService
{
}
