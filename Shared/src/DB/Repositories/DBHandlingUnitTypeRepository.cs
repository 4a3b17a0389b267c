/*
 * Stores HandlingUnitType rows through the DBRepository base, adding no calls; the scope factory
 * goes straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBHandlingUnitTypeRepository : DBRepository<HandlingUnitType>, IHandlingUnitTypeRepository
{
    public DBHandlingUnitTypeRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
