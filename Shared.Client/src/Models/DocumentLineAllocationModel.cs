using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Entities;

namespace Shared.Client.Models;

/// <summary>
/// One allocation of a document line as the screens edit it: quantity, lot, locations and pallets.
/// </summary>
public partial class DocumentLineAllocationModel : ObservableObject
{
    // Columns the screens do not edit go back to GetDocumentLineAllocation from here.
    private readonly DocumentLineAllocation _allocation;

    public DocumentLineAllocationModel() : this(new DocumentLineAllocation())
    {
    }

    public DocumentLineAllocationModel(DocumentLineAllocation allocation)
    {
        _allocation = allocation;
        Id = allocation.Id;
        Product = allocation.Product;
        Lot = allocation.Lot;
        UOM = allocation.UOM;
        OriginLocation = allocation.OriginLocation;
        DestinationLocation = allocation.DestinationLocation;
        OriginHandlingUnit = allocation.OriginHandlingUnit;
        DestinationHandlingUnit = allocation.DestinationHandlingUnit;
        // The ids are the allocation's own: a navigation left out of the load is null.
        ProductId = allocation.ProductId ?? allocation.Product?.Id;
        LotId = allocation.LotId ?? allocation.Lot?.Id;
        UOMId = allocation.UOMId ?? allocation.UOM?.Id;
        OriginLocationId = allocation.OriginLocationId ?? allocation.OriginLocation?.Id;
        DestinationLocationId = allocation.DestinationLocationId ?? allocation.DestinationLocation?.Id;
        OriginHandlingUnitId = allocation.OriginHandlingUnitId ?? allocation.OriginHandlingUnit?.Id;
        DestinationHandlingUnitId = allocation.DestinationHandlingUnitId ?? allocation.DestinationHandlingUnit?.Id;
        Quantity = allocation.Quantity;
        LayDate = allocation.Lot?.LayDate;
        EggProducerCode = allocation.Lot?.EggProducerCode;
    }

    public Guid? Id { get; }

    [ObservableProperty]
    public partial Product? Product { get; set; }

    [ObservableProperty]
    public partial Guid? ProductId { get; set; }

    [ObservableProperty]
    public partial Lot? Lot { get; set; }

    [ObservableProperty]
    public partial Guid? LotId { get; set; }

    [ObservableProperty]
    public partial UOM? UOM { get; set; }

    [ObservableProperty]
    public partial Guid? UOMId { get; set; }

    [ObservableProperty]
    public partial double Quantity { get; set; }

    [ObservableProperty]
    public partial Location? OriginLocation { get; set; }

    [ObservableProperty]
    public partial Guid? OriginLocationId { get; set; }

    [ObservableProperty]
    public partial Location? DestinationLocation { get; set; }

    [ObservableProperty]
    public partial Guid? DestinationLocationId { get; set; }

    [ObservableProperty]
    public partial HandlingUnit? OriginHandlingUnit { get; set; }

    [ObservableProperty]
    public partial Guid? OriginHandlingUnitId { get; set; }

    [ObservableProperty]
    public partial HandlingUnit? DestinationHandlingUnit { get; set; }

    [ObservableProperty]
    public partial Guid? DestinationHandlingUnitId { get; set; }

    /// <summary>
    /// Shown beside the lot; the lot itself carries the lay date that is saved.
    /// </summary>
    [ObservableProperty]
    public partial DateTime? LayDate { get; set; }

    /// <summary>
    /// Shown beside the lot; the lot itself carries the producer code that is saved.
    /// </summary>
    [ObservableProperty]
    public partial string? EggProducerCode { get; set; }

    partial void OnProductChanged(Product? value) => ProductId = value?.Id;

    partial void OnLotChanged(Lot? value) => LotId = value?.Id;

    partial void OnUOMChanged(UOM? value) => UOMId = value?.Id;

    partial void OnOriginLocationChanged(Location? value) => OriginLocationId = value?.Id;

    partial void OnDestinationLocationChanged(Location? value) => DestinationLocationId = value?.Id;

    partial void OnOriginHandlingUnitChanged(HandlingUnit? value) => OriginHandlingUnitId = value?.Id;

    partial void OnDestinationHandlingUnitChanged(HandlingUnit? value) => DestinationHandlingUnitId = value?.Id;

    /// <summary>
    /// A new allocation entity with the model's values; the navigations (lot, pallets) are the same instances.
    /// </summary>
    public DocumentLineAllocation GetDocumentLineAllocation()
    {
        return new DocumentLineAllocation()
        {
            Id = Id,
            CreatedAt = _allocation.CreatedAt,
            CreatedByUserId = _allocation.CreatedByUserId,
            UpdatedAt = _allocation.UpdatedAt,
            UpdatedByUserId = _allocation.UpdatedByUserId,
            IsDeleted = _allocation.IsDeleted,
            DocumentLineId = _allocation.DocumentLineId,
            ProductId = ProductId,
            Product = Product,
            LotId = LotId,
            Lot = Lot,
            UOMId = UOMId,
            UOM = UOM,
            Quantity = Quantity,
            OriginLocationId = OriginLocationId,
            OriginLocation = OriginLocation,
            DestinationLocationId = DestinationLocationId,
            DestinationLocation = DestinationLocation,
            OriginHandlingUnitId = OriginHandlingUnitId,
            OriginHandlingUnit = OriginHandlingUnit,
            DestinationHandlingUnitId = DestinationHandlingUnitId,
            DestinationHandlingUnit = DestinationHandlingUnit,
        };
    }
}
