using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductionStateRepository : DBRepository<ProductionState>, IProductionStateRepository
{
    public DBProductionStateRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
