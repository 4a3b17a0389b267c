/*
 * Binds PackagingMaterialAllocation to the generic DBRepository, taking all of its reads, syncs
 * and upserts from the base class.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBPackagingMaterialAllocationRepository : DBRepository<PackagingMaterialAllocation>, IPackagingMaterialAllocationRepository
{
    public DBPackagingMaterialAllocationRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
