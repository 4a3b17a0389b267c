/*
 * Declares StockTrackingTypeService as an IStockTrackingTypeService type with no members.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class StockTrackingTypeService : IStockTrackingTypeService
{
}
