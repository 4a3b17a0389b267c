/*
 * Stores DocumentLineAllocation rows through the DBRepository base and adds no calls of its own;
 * the scope factory goes straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDocumentLineAllocationRepository : DBRepository<DocumentLineAllocation>, IDocumentLineAllocationRepository
{
    public DBDocumentLineAllocationRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
