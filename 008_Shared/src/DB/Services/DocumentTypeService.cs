using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DocumentTypeService(IDocumentTypeRepository repository) : IDocumentTypeService
{
    public Task<List<DocumentType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        repository.GetAllAsync(includes, includeDeleted);
}
