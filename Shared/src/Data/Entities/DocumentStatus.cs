/*
 * A document status code and description, used by DocumentTypeDocumentStatusMapping.
 */
namespace Shared.Data.Entities;

public class DocumentStatus : BaseEntity
{
    public string? Code { get; set; }
    public string? Description { get; set; }
}
