/*
 * One line of a Document, joined by DocumentId, with a product, unit, quantity and ordered
 * quantity.
 */
namespace Shared.Data.Entities;

public class DocumentLine : BaseEntity
{
    public Guid? DocumentId { get; set; }
    public int LineNumber { get; set; }
    public string? LineType { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public string? ProductReference { get; set; }
    public string? Description { get; set; }
    public Guid? UOMId { get; set; }
    public UOM? UOM { get; set; }
    public double Quantity { get; set; }
    public double OrderedQuantity { get; set; }
    /// <summary>
    /// Origin fields record a source document, a source line id and a line number; the int line
    /// number defaults to 0 when unset.
    /// </summary>
    public Guid? OriginDocumentId { get; set; }
    public Guid? OriginDocumentLineId { get; set; }
    public int OriginDocumentLineNumber { get; set; }
    public List<DocumentLineAllocation>? DocumentLineAllocations { get; set; }
}
