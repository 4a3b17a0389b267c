/*
 * Resolved anew for each IEggGraderProductionSystemMappingService request from the container.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class EggGraderProductionSystemMappingService : IEggGraderProductionSystemMappingService
{
}
