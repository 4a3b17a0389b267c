/*
 * Binds ProductPackagingLine to the generic DBRepository and only passes the scope factory on to
 * the base class.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductPackagingLineRepository : DBRepository<ProductPackagingLine>, IProductPackagingLineRepository
{
    public DBProductPackagingLineRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
