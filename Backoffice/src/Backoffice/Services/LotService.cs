/*
 * The container builds a new instance for every ILotService request.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class LotService : ILotService
{
}
