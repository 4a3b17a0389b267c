using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Entities;

namespace Shared.Client.Models;

/// <summary>
/// A document as the document screens edit it. Setting a navigation sets its id; a change to the
/// lines is raised as a change of <see cref="DocumentLines"/>.
/// </summary>
public partial class DocumentModel : ObservableObject
{
    // Columns the screens do not edit go back to GetDocument from here.
    private readonly Document _document;

    public DocumentModel() : this(new Document())
    {
    }

    public DocumentModel(Document document)
    {
        _document = document;
        Id = document.Id;
        Barcode = document.Barcode;
        Date = document.Date;
        LayDate = document.LayDate;
        DispatchDate = document.DispatchDate;
        DocumentType = document.DocumentType;
        DocumentStatus = document.DocumentStatus;
        Series = document.Series;
        OriginLocation = document.OriginLocation;
        DestinationLocation = document.DestinationLocation;
        Supplier = document.Supplier;
        Customer = document.Customer;
        Driver = document.Driver;
        Vehicle = document.Vehicle;
        // The ids are the document's own foreign keys: a navigation left out of the load is null.
        DocumentTypeId = document.DocumentTypeId ?? document.DocumentType?.Id;
        DocumentStatusId = document.DocumentStatusId ?? document.DocumentStatus?.Id;
        SeriesId = document.SeriesId ?? document.Series?.Id;
        OriginLocationId = document.OriginLocationId ?? document.OriginLocation?.Id;
        DestinationLocationId = document.DestinationLocationId ?? document.DestinationLocation?.Id;
        SupplierId = document.SupplierId ?? document.Supplier?.Id;
        CustomerId = document.CustomerId ?? document.Customer?.Id;
        DriverId = document.DriverId ?? document.Driver?.Id;
        VehicleId = document.VehicleId ?? document.Vehicle?.Id;

        DocumentLines = new(document.DocumentLines?.Select(dl => new DocumentLineModel(dl)) ?? []);
        foreach (var line in DocumentLines)
        {
            line.PropertyChanged += Line_PropertyChanged;
        }
        DocumentLines.CollectionChanged += DocumentLines_CollectionChanged;
    }

    public Guid? Id { get; }

    public string? Barcode { get; }

    [ObservableProperty]
    public partial DateTime Date { get; set; }

    [ObservableProperty]
    public partial DateTime? LayDate { get; set; }

    [ObservableProperty]
    public partial DateTime? DispatchDate { get; set; }

    [ObservableProperty]
    public partial DocumentType? DocumentType { get; set; }

    [ObservableProperty]
    public partial Guid? DocumentTypeId { get; set; }

    [ObservableProperty]
    public partial DocumentStatus? DocumentStatus { get; set; }

    [ObservableProperty]
    public partial Guid? DocumentStatusId { get; set; }

    [ObservableProperty]
    public partial Series? Series { get; set; }

    [ObservableProperty]
    public partial Guid? SeriesId { get; set; }

    [ObservableProperty]
    public partial Location? OriginLocation { get; set; }

    [ObservableProperty]
    public partial Guid? OriginLocationId { get; set; }

    [ObservableProperty]
    public partial Location? DestinationLocation { get; set; }

    [ObservableProperty]
    public partial Guid? DestinationLocationId { get; set; }

    [ObservableProperty]
    public partial Supplier? Supplier { get; set; }

    [ObservableProperty]
    public partial Guid? SupplierId { get; set; }

    [ObservableProperty]
    public partial Customer? Customer { get; set; }

    [ObservableProperty]
    public partial Guid? CustomerId { get; set; }

    [ObservableProperty]
    public partial Driver? Driver { get; set; }

    [ObservableProperty]
    public partial Guid? DriverId { get; set; }

    [ObservableProperty]
    public partial Vehicle? Vehicle { get; set; }

    [ObservableProperty]
    public partial Guid? VehicleId { get; set; }

    public ObservableCollection<DocumentLineModel> DocumentLines { get; }

    partial void OnDocumentTypeChanged(DocumentType? value) => DocumentTypeId = value?.Id;

    partial void OnDocumentStatusChanged(DocumentStatus? value) => DocumentStatusId = value?.Id;

    partial void OnSeriesChanged(Series? value) => SeriesId = value?.Id;

    partial void OnOriginLocationChanged(Location? value) => OriginLocationId = value?.Id;

    partial void OnDestinationLocationChanged(Location? value) => DestinationLocationId = value?.Id;

    partial void OnSupplierChanged(Supplier? value) => SupplierId = value?.Id;

    partial void OnCustomerChanged(Customer? value) => CustomerId = value?.Id;

    partial void OnDriverChanged(Driver? value) => DriverId = value?.Id;

    partial void OnVehicleChanged(Vehicle? value) => VehicleId = value?.Id;

    private void DocumentLines_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (DocumentLineModel line in e.OldItems ?? Array.Empty<DocumentLineModel>())
        {
            line.PropertyChanged -= Line_PropertyChanged;
        }
        foreach (DocumentLineModel line in e.NewItems ?? Array.Empty<DocumentLineModel>())
        {
            line.PropertyChanged += Line_PropertyChanged;
        }
        OnPropertyChanged(nameof(DocumentLines));
    }

    private void Line_PropertyChanged(object? sender, PropertyChangedEventArgs e) => OnPropertyChanged(nameof(DocumentLines));

    /// <summary>
    /// A new document entity with the model's values and lines (List&lt;DocumentLine&gt;); the
    /// navigations (status, locations, products, lots, pallets) are the same instances.
    /// </summary>
    public Document GetDocument()
    {
        return new Document()
        {
            Id = Id,
            CreatedAt = _document.CreatedAt,
            CreatedByUserId = _document.CreatedByUserId,
            UpdatedAt = _document.UpdatedAt,
            UpdatedByUserId = _document.UpdatedByUserId,
            IsDeleted = _document.IsDeleted,
            DocumentTypeId = DocumentTypeId,
            DocumentType = DocumentType,
            DocumentTypeCode = DocumentType?.Code ?? _document.DocumentTypeCode,
            DocumentStatusId = DocumentStatusId,
            DocumentStatus = DocumentStatus,
            SeriesId = SeriesId,
            Series = Series,
            Number = _document.Number,
            Barcode = Barcode,
            Date = Date,
            LayDate = LayDate,
            DispatchDate = DispatchDate,
            ProductionDate = _document.ProductionDate,
            ProductionQuantity = _document.ProductionQuantity,
            ProductId = _document.ProductId,
            Product = _document.Product,
            BOMId = _document.BOMId,
            BOM = _document.BOM,
            CustomerId = CustomerId,
            Customer = Customer,
            SupplierId = SupplierId,
            Supplier = Supplier,
            DriverId = DriverId,
            Driver = Driver,
            VehicleId = VehicleId,
            Vehicle = Vehicle,
            OriginLocationId = OriginLocationId,
            OriginLocation = OriginLocation,
            DestinationLocationId = DestinationLocationId,
            DestinationLocation = DestinationLocation,
            DocumentLines = DocumentLines.Select(dl => dl.GetDocumentLine()).ToList(),
            PackagingMaterialAllocations = _document.PackagingMaterialAllocations,
        };
    }
}
