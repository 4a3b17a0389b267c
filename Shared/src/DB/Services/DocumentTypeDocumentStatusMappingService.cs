/*
 * Reads the status mappings of document types through the repository, either all of them or only
 * those of one type.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DocumentTypeDocumentStatusMappingService : IDocumentTypeDocumentStatusMappingService
{
    private readonly IDocumentTypeDocumentStatusMappingRepository _repository;

    public DocumentTypeDocumentStatusMappingService(IDocumentTypeDocumentStatusMappingRepository repository)
    {
        _repository = repository;
    }

    public Task<List<DocumentTypeDocumentStatusMapping>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        _repository.GetAllAsync(includes, includeDeleted);

    /// <summary>
    /// Soft-deleted mappings are always left out here, and unlike GetAllAsync this method has no
    /// flag to include them.
    /// </summary>
    public Task<List<DocumentTypeDocumentStatusMapping>> GetByDocumentTypeIdAsync(Guid documentTypeId, params string[]? includes) =>
        _repository.FindAllAsync(m => m.DocumentTypeId == documentTypeId && !m.IsDeleted, includes);
}
