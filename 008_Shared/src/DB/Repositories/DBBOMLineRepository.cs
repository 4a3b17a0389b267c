using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBBOMLineRepository(IServiceScopeFactory scopeFactory) : DBRepository<BOMLine>(scopeFactory), IBOMLineRepository
{
}
