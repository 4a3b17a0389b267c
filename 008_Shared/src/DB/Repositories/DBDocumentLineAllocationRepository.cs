using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDocumentLineAllocationRepository(IServiceScopeFactory scopeFactory) : DBRepository<DocumentLineAllocation>(scopeFactory), IDocumentLineAllocationRepository
{
}
