using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Entities;

namespace Shared.Client.Models;

/// <summary>
/// A document line as the screens edit it. A change to its allocations is raised as a change of
/// <see cref="DocumentLineAllocations"/>.
/// </summary>
public partial class DocumentLineModel : ObservableObject
{
    // Columns the screens do not edit go back to GetDocumentLine from here.
    private readonly DocumentLine _documentLine;

    public DocumentLineModel() : this(new DocumentLine())
    {
    }

    public DocumentLineModel(DocumentLine documentLine)
    {
        _documentLine = documentLine;
        Id = documentLine.Id;
        LineType = documentLine.LineType;
        Product = documentLine.Product;
        // The line's own unit when it has one; the product's (set above) only when it is the line's.
        if (documentLine.UOM != null || documentLine.UOMId != UOM?.Id)
        {
            UOM = documentLine.UOM;
        }
        ProductId = documentLine.ProductId ?? documentLine.Product?.Id;
        UOMId = documentLine.UOMId ?? UOM?.Id;
        ProductReference = documentLine.ProductReference ?? documentLine.Product?.Reference;
        Description = documentLine.Description ?? documentLine.Product?.Description;
        Quantity = documentLine.Quantity;
        OrderedQuantity = documentLine.OrderedQuantity;
        OriginDocumentId = documentLine.OriginDocumentId;
        OriginDocumentLineId = documentLine.OriginDocumentLineId;

        DocumentLineAllocations = new(documentLine.DocumentLineAllocations?.Select(dla => new DocumentLineAllocationModel(dla)) ?? []);
        foreach (var allocation in DocumentLineAllocations)
        {
            allocation.PropertyChanged += Allocation_PropertyChanged;
        }
        DocumentLineAllocations.CollectionChanged += DocumentLineAllocations_CollectionChanged;
    }

    public Guid? Id { get; }

    [ObservableProperty]
    public partial string? LineType { get; set; }

    /// <summary>
    /// Setting it also sets the product's id, reference, description and unit.
    /// </summary>
    [ObservableProperty]
    public partial Product? Product { get; set; }

    [ObservableProperty]
    public partial Guid? ProductId { get; set; }

    [ObservableProperty]
    public partial string? ProductReference { get; set; }

    [ObservableProperty]
    public partial string? Description { get; set; }

    [ObservableProperty]
    public partial UOM? UOM { get; set; }

    [ObservableProperty]
    public partial Guid? UOMId { get; set; }

    [ObservableProperty]
    public partial double Quantity { get; set; }

    [ObservableProperty]
    public partial double OrderedQuantity { get; set; }

    [ObservableProperty]
    public partial Guid? OriginDocumentId { get; set; }

    [ObservableProperty]
    public partial Guid? OriginDocumentLineId { get; set; }

    public ObservableCollection<DocumentLineAllocationModel> DocumentLineAllocations { get; }

    partial void OnProductChanged(Product? value)
    {
        ProductId = value?.Id;
        ProductReference = value?.Reference;
        Description = value?.Description;
        // A product reloaded without its unit keeps the line's unit when it is the product's.
        UOM = value?.UOM ?? (UOM != null && UOM.Id == value?.UOMId ? UOM : null);
        UOMId = UOM?.Id ?? value?.UOMId;
    }

    partial void OnUOMChanged(UOM? value) => UOMId = value?.Id;

    private void DocumentLineAllocations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (DocumentLineAllocationModel allocation in e.OldItems ?? Array.Empty<DocumentLineAllocationModel>())
        {
            allocation.PropertyChanged -= Allocation_PropertyChanged;
        }
        foreach (DocumentLineAllocationModel allocation in e.NewItems ?? Array.Empty<DocumentLineAllocationModel>())
        {
            allocation.PropertyChanged += Allocation_PropertyChanged;
        }
        OnPropertyChanged(nameof(DocumentLineAllocations));
    }

    private void Allocation_PropertyChanged(object? sender, PropertyChangedEventArgs e) => OnPropertyChanged(nameof(DocumentLineAllocations));

    /// <summary>
    /// A new line entity with the model's values and allocations; the navigations are the same instances.
    /// </summary>
    public DocumentLine GetDocumentLine()
    {
        return new DocumentLine()
        {
            Id = Id,
            CreatedAt = _documentLine.CreatedAt,
            CreatedByUserId = _documentLine.CreatedByUserId,
            UpdatedAt = _documentLine.UpdatedAt,
            UpdatedByUserId = _documentLine.UpdatedByUserId,
            IsDeleted = _documentLine.IsDeleted,
            DocumentId = _documentLine.DocumentId,
            LineNumber = _documentLine.LineNumber,
            LineType = LineType,
            ProductId = ProductId,
            Product = Product,
            ProductReference = ProductReference,
            Description = Description,
            UOMId = UOMId,
            UOM = UOM,
            Quantity = Quantity,
            OrderedQuantity = OrderedQuantity,
            OriginDocumentId = OriginDocumentId,
            OriginDocumentLineId = OriginDocumentLineId,
            OriginDocumentLineNumber = _documentLine.OriginDocumentLineNumber,
            DocumentLineAllocations = DocumentLineAllocations.Select(dla => dla.GetDocumentLineAllocation()).ToList(),
        };
    }
}
