using Shared.Data.Entities;

namespace Shared.Services;

public static class LotHelperService
{
    /// <summary>
    /// A new, unsaved hatchery lot: the eggs of one producer (pavilion) laid on one day.
    /// Its code is the producer code followed by the lay date (yyMMdd).
    /// </summary>
    public static Lot CreateHatcheryLot(LotType lotType, Series? series, Product? product, DateTime layDate, string? eggProducerCode)
    {
        return new Lot()
        {
            Code = $"{eggProducerCode}{layDate:yyMMdd}",
            LotType = lotType,
            LotTypeId = lotType.Id,
            Series = series,
            SeriesId = series?.Id,
            Product = product,
            ProductId = product?.Id,
            LayDate = layDate,
            EggProducerCode = eggProducerCode,
        };
    }

    /// <summary>
    /// The code of a production lot: series code, production date (yyMMdd) and egg production system code.
    /// </summary>
    public static string GenerateProductionCode(string seriesCode, DateTime productionDate, int eggProductionSystemCode)
    {
        return $"{seriesCode}{productionDate:yyMMdd}{eggProductionSystemCode}";
    }
}
