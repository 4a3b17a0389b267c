using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDocumentTypeDocumentStatusMappingRepository(IServiceScopeFactory scopeFactory) : DBRepository<DocumentTypeDocumentStatusMapping>(scopeFactory), IDocumentTypeDocumentStatusMappingRepository
{
}
