/*
 * Binds the PackSpecMaterial entity to the generic DBRepository and adds no queries beyond the
 * inherited ones.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBPackSpecMaterialRepository : DBRepository<PackSpecMaterial>, IPackSpecMaterialRepository
{
    public DBPackSpecMaterialRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
