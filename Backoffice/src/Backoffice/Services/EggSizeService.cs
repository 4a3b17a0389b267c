/*
 * Registered in the container as a single shared instance, by its own type.
 */
namespace Backoffice.Services;

public class EggSizeService
{
}
