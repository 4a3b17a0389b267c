/*
 * Contract for grader-to-production-system mappings; it declares no members to implement.
 */
namespace Shared.Interfaces;

public interface IEggGraderProductionSystemMappingService
{
}
