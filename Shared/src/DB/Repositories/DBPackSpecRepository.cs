/*
 * Gives the PackSpec entity the generic DBRepository behaviour, with no members beyond the
 * constructor.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBPackSpecRepository : DBRepository<PackSpec>, IPackSpecRepository
{
    public DBPackSpecRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
