/*
 * Stores LotType rows through the DBRepository base and adds nothing; the scope factory goes
 * straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBLotTypeRepository : DBRepository<LotType>, ILotTypeRepository
{
    public DBLotTypeRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
