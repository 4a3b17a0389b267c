/*
 * Product handling-unit-type mapping service contract; it declares no members to implement.
 */
namespace Shared.Interfaces;

public interface IProductHandlingUnitTypeMappingService
{
}
