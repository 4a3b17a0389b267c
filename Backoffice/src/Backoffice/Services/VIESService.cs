/*
 * Declares VIESService, a class with no members, base type or interfaces.
 */
namespace Backoffice.Services;

public class VIESService
{
}
