/*
 * The container creates a new instance for each IPackSpecService request.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class PackSpecService : IPackSpecService
{
}
