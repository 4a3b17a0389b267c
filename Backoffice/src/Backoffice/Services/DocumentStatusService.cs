/*
 * Lists document statuses through the shared API client's hub.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class DocumentStatusService : IDocumentStatusService
{
    private readonly IApiClient _apiClient;

    public DocumentStatusService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    private IApiHub Hub => _apiClient.Hub;

    /// <summary>
    /// includeDeleted is forwarded to the hub, and nothing is removed from the result on the
    /// client.
    /// </summary>
    public Task<List<DocumentStatus>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) => Hub.DocumentStatus_GetAllAsync(includes, includeDeleted);
}
