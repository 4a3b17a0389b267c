/*
 * The container builds a new one for every IEggGraderService request.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class EggGraderService : IEggGraderService
{
}
