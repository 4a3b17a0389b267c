/*
 * Stores DocumentStatus rows through the DBRepository base, adding no calls; the scope factory
 * goes straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDocumentStatusRepository : DBRepository<DocumentStatus>, IDocumentStatusRepository
{
    public DBDocumentStatusRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
