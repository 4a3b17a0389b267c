/*
 * Header of a document: type and status, series and number, dates, and an optional product, BOM,
 * customer, supplier, driver, vehicle and origin and destination locations. Each of these links is
 * held as a nullable id plus a navigation.
 */
namespace Shared.Data.Entities;

public class Document : BaseEntity
{
    public Guid? DocumentTypeId { get; set; }
    public DocumentType? DocumentType { get; set; }
    /// <summary>
    /// A code stored beside DocumentTypeId; nothing in this class keeps the two in agreement.
    /// </summary>
    public string? DocumentTypeCode { get; set; }
    public Guid? DocumentStatusId { get; set; }
    public DocumentStatus? DocumentStatus { get; set; }
    public Guid? SeriesId { get; set; }
    public Series? Series { get; set; }
    /// <summary>
    /// A plain int with no per-series uniqueness enforced here.
    /// </summary>
    public int Number { get; set; }
    public string? Barcode { get; set; }
    public DateTime Date { get; set; }
    public DateTime? LayDate { get; set; }
    public DateTime? DispatchDate { get; set; }
    public DateTime? ProductionDate { get; set; }
    public double? ProductionQuantity { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public Guid? BOMId { get; set; }
    public BOM? BOM { get; set; }
    public Guid? CustomerId { get; set; }
    public Customer? Customer { get; set; }
    public Guid? SupplierId { get; set; }
    public Supplier? Supplier { get; set; }
    public Guid? DriverId { get; set; }
    public Driver? Driver { get; set; }
    public Guid? VehicleId { get; set; }
    public Vehicle? Vehicle { get; set; }
    public Guid? OriginLocationId { get; set; }
    public Location? OriginLocation { get; set; }
    public Guid? DestinationLocationId { get; set; }
    public Location? DestinationLocation { get; set; }
    /// <summary>
    /// Both child lists stay null until they are loaded or assigned, since neither has an
    /// initializer.
    /// </summary>
    public List<DocumentLine>? DocumentLines { get; set; }
    public List<PackagingMaterialAllocation>? PackagingMaterialAllocations { get; set; }
}
