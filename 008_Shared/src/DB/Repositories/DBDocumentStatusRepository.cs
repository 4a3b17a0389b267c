using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDocumentStatusRepository(IServiceScopeFactory scopeFactory) : DBRepository<DocumentStatus>(scopeFactory), IDocumentStatusRepository
{
}
