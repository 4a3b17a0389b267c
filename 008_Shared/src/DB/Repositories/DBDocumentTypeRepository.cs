using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDocumentTypeRepository(IServiceScopeFactory scopeFactory) : DBRepository<DocumentType>(scopeFactory), IDocumentTypeRepository
{
}
