/*
 * Resolved anew from the container for each ILocationTypeService request.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class LocationTypeService : ILocationTypeService
{
}
