/*
 * The container shares one instance of it for IProductEggSizeMappingService.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class ProductEggSizeMappingService : IProductEggSizeMappingService
{
}
