using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

/// <summary>
/// Hands a request for all document types to the injected repository, forwarding the include paths
/// and the includeDeleted flag unchanged.
/// </summary>
public class DocumentTypeService : IDocumentTypeService
{
    private readonly IDocumentTypeRepository _repository;

    public DocumentTypeService(IDocumentTypeRepository repository)
    {
        _repository = repository;
    }

    public Task<List<DocumentType>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);
}
