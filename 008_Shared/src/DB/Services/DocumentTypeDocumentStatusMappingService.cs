using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DocumentTypeDocumentStatusMappingService(IDocumentTypeDocumentStatusMappingRepository repository) : IDocumentTypeDocumentStatusMappingService
{
    public Task<List<DocumentTypeDocumentStatusMapping>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        repository.GetAllAsync(includes, includeDeleted);

    public Task<List<DocumentTypeDocumentStatusMapping>> GetByDocumentTypeIdAsync(Guid documentTypeId, params string[]? includes) =>
        repository.FindAllAsync(m => m.DocumentTypeId == documentTypeId && !m.IsDeleted, includes);
}
