/*
 * Declares a class with no members, state or behaviour.
 */
namespace Shared.Client.Services;

public class ReleaseService
{
}
