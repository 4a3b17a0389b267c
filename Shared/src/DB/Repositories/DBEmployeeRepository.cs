/*
 * Stores Employee rows through the DBRepository base and adds no calls; the scope factory goes
 * straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBEmployeeRepository : DBRepository<Employee>, IEmployeeRepository
{
    public DBEmployeeRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
