/*
 * Bound in the container as the single shared IProductHandlingUnitTypeMappingService.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class ProductHandlingUnitTypeMappingService : IProductHandlingUnitTypeMappingService
{
}
