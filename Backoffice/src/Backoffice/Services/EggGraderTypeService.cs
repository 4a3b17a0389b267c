/*
 * The container hands out one shared instance for IEggGraderTypeService.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class EggGraderTypeService : IEggGraderTypeService
{
}
