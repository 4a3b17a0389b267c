/*
 * Reads the links between document types and document statuses through the shared API client's
 * hub, either all of them or only those of one type.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class DocumentTypeDocumentStatusMappingService : IDocumentTypeDocumentStatusMappingService
{
    private readonly IApiClient _apiClient;

    public DocumentTypeDocumentStatusMappingService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// includes and includeDeleted go to the hub unchanged, and the result is not filtered on the
    /// client.
    /// </summary>
    public Task<List<DocumentTypeDocumentStatusMapping>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) => Hub.DocumentTypeDocumentStatusMapping_GetAllAsync(includes, includeDeleted);

    /// <summary>
    /// Called without includes, params passes an empty array rather than null.
    /// </summary>
    public Task<List<DocumentTypeDocumentStatusMapping>> GetByDocumentTypeIdAsync(Guid documentTypeId, params string[]? includes) => Hub.DocumentTypeDocumentStatusMapping_GetByDocumentTypeIdAsync(documentTypeId, includes);
}
