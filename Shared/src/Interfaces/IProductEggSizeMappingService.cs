/*
 * Product egg-size mapping service contract; it declares no members to implement.
 */
namespace Shared.Interfaces;

public interface IProductEggSizeMappingService
{
}
