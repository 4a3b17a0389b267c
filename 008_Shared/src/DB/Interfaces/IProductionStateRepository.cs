using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface IProductionStateRepository : IRepository<ProductionState>
{
}
