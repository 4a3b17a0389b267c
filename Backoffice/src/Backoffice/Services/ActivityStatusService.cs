/*
 * Given a new instance by the container for each IActivityStatusService request.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class ActivityStatusService : IActivityStatusService
{
}
