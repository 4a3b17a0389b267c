using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDocumentLineRepository(IServiceScopeFactory scopeFactory) : DBRepository<DocumentLine>(scopeFactory), IDocumentLineRepository
{
}
