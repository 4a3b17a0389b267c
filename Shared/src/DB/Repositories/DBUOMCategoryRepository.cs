/*
 * Binds UOMCategory to the generic DBRepository, with no members beyond the forwarding
 * constructor.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBUOMCategoryRepository : DBRepository<UOMCategory>, IUOMCategoryRepository
{
    public DBUOMCategoryRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
