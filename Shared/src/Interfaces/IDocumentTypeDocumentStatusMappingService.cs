/*
 * Reads the document-type-to-status mappings: all of them, optionally with soft-deleted ones, or
 * only the mappings of one document type.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IDocumentTypeDocumentStatusMappingService
{
    Task<List<DocumentTypeDocumentStatusMapping>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
    Task<List<DocumentTypeDocumentStatusMapping>> GetByDocumentTypeIdAsync(Guid documentTypeId, params string[]? includes);
}
