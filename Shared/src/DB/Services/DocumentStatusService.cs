using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

/// <summary>
/// Hands a request for all document statuses to the injected repository, forwarding the include
/// paths and the includeDeleted flag unchanged.
/// </summary>
public class DocumentStatusService : IDocumentStatusService
{
    private readonly IDocumentStatusRepository _repository;

    public DocumentStatusService(IDocumentStatusRepository repository)
    {
        _repository = repository;
    }

    public Task<List<DocumentStatus>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
