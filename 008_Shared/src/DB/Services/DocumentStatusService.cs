using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DocumentStatusService(IDocumentStatusRepository repository) : IDocumentStatusService
{
    public Task<List<DocumentStatus>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        repository.GetAllAsync(includes, includeDeleted);
}
