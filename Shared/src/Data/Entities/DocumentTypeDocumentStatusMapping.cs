/*
 * Links a document type to one status, with flags for the initial and final states, a sort
 * position, stock and incoming or outgoing effects, cancelling, selection and editing.
 */
namespace Shared.Data.Entities;

public class DocumentTypeDocumentStatusMapping : BaseEntity
{
    public Guid? DocumentTypeId { get; set; }
    public DocumentType? DocumentType { get; set; }
    public Guid? DocumentStatusId { get; set; }
    public DocumentStatus? DocumentStatus { get; set; }
    public bool IsInitial { get; set; }
    public bool IsFinal { get; set; }
    /// <summary>
    /// A plain int; this class enforces no uniqueness per document type.
    /// </summary>
    public int SortOrder { get; set; }
    public bool MovesStockOut { get; set; }
    public bool MovesStockIn { get; set; }
    public bool MovesIncoming { get; set; }
    public bool MovesOutgoing { get; set; }
    public bool CanBeCanceled { get; set; }
    public bool CanBeSelected { get; set; }
    public bool AllowEdit { get; set; }
}
