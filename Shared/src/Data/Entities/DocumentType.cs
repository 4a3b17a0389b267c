/*
 * A document kind; AppDbContext stores OperationType as its name in column OperationTypeCode.
 */
using Shared.Data.Enums;

namespace Shared.Data.Entities;

public class DocumentType : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
    public OperationType OperationType { get; set; }
    public bool AffectsStock { get; set; }
}
