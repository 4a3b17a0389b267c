using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IDocumentService
{
    Task<Document?> FindByIdAsync(Guid id, params string[]? includes);
    Task<List<Document>> GetByIdsAsync(IEnumerable<Guid> ids);
    /// <summary>The documents of a series, for the screens that attach one document's lines to another.</summary>
    Task<List<Document>> GetAllAsync(Guid seriesId, params string[]? includes);
    /// <summary>
    /// Saves the document with its lines, allocations and the new pallets and lots they reference.
    /// A new document gets an id and the next number of its type and series.
    /// </summary>
    Task<Document> SaveDocumentAsync(Document document);
    /// <summary>Sets the status with that code where the type's status mappings allow it; throws otherwise.</summary>
    Task SetDocumentStatusAsync(Guid documentId, string statusCode);
    Task<Document?> GetFirstAsync(Guid documentTypeId, Guid seriesId, params string[]? includes);
    Task<Document?> GetLastAsync(Guid documentTypeId, Guid seriesId, params string[]? includes);
    Task<Document?> GetNextAsync(Guid documentTypeId, Guid seriesId, Guid currentDocumentId, params string[]? includes);
    Task<Document?> GetPreviousAsync(Guid documentTypeId, Guid seriesId, Guid currentDocumentId, params string[]? includes);
    /// <summary>The document, then the documents its lines originate from.</summary>
    Task<List<Document>> GetDocumentWithRelatedList(Guid documentId, string[]? includes = null);
}
