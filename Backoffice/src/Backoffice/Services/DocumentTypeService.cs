/*
 * Lists document types through the shared API client's hub.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class DocumentTypeService : IDocumentTypeService
{
    private readonly IApiClient _apiClient;

    public DocumentTypeService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// includes and includeDeleted are forwarded as given, and the result comes back without
    /// client-side filtering.
    /// </summary>
    public Task<List<DocumentType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) => Hub.DocumentType_GetAllAsync(includes, includeDeleted);
}
