/*
 * Stores DocumentLine rows through the DBRepository base and adds no calls; the scope factory goes
 * straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDocumentLineRepository : DBRepository<DocumentLine>, IDocumentLineRepository
{
    public DBDocumentLineRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
