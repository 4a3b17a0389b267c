/*
 * Exposes document reads, navigation and saving by forwarding each call to the shared API client's
 * hub, with the arguments unchanged except in one place.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class DocumentService : IDocumentService
{
    private readonly IApiClient _apiClient;

    public DocumentService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    /// <summary>
    /// The hub is read on every call, so each method uses whatever hub the client holds at that
    /// moment.
    /// </summary>
    private IApiHub Hub => _apiClient.Hub;

    public Task<Document?> FindByIdAsync(Guid id, params string[]? includes) => Hub.Document_FindByIdAsync(id, includes);

    public Task<List<Document>> GetByIdsAsync(IEnumerable<Guid> ids) => Hub.Document_GetByIdsAsync(ids);

    /// <summary>
    /// Unlike the other methods, a null includes is replaced with an empty array before the call,
    /// so the hub does not get null here.
    /// </summary>
    public Task<List<Document>> GetAllAsync(Guid seriesId, params string[]? includes) => Hub.Document_GetAllAsync(seriesId, includes ?? []);

    public Task<Document> SaveDocumentAsync(Document document) => Hub.Document_SaveDocumentAsync(document);

    public Task SetDocumentStatusAsync(Guid documentId, string statusCode) => Hub.Document_SetDocumentStatusAsync(documentId, statusCode);

    /// <summary>
    /// The first, last, next and previous calls share the document type and series arguments. Next
    /// and previous also pass the current document's id, and the hub picks the result.
    /// </summary>
    public Task<Document?> GetFirstAsync(Guid documentTypeId, Guid seriesId, params string[]? includes) => Hub.Document_GetFirstAsync(documentTypeId, seriesId, includes);

    public Task<Document?> GetLastAsync(Guid documentTypeId, Guid seriesId, params string[]? includes) => Hub.Document_GetLastAsync(documentTypeId, seriesId, includes);

    public Task<Document?> GetNextAsync(Guid documentTypeId, Guid seriesId, Guid currentDocumentId, params string[]? includes) => Hub.Document_GetNextAsync(documentTypeId, seriesId, currentDocumentId, includes);

    public Task<Document?> GetPreviousAsync(Guid documentTypeId, Guid seriesId, Guid currentDocumentId, params string[]? includes) => Hub.Document_GetPreviousAsync(documentTypeId, seriesId, currentDocumentId, includes);

    /// <summary>
    /// Here includes is an optional argument rather than params, so omitting it passes null to the
    /// hub.
    /// </summary>
    public Task<List<Document>> GetDocumentWithRelatedList(Guid documentId, string[]? includes = null) => Hub.Document_GetDocumentWithRelatedList(documentId, includes);
}
