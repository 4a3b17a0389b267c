/*
 * Binds User to the generic DBRepository and adds no queries of its own.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBUserRepository : DBRepository<User>, IUserRepository
{
    public DBUserRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
