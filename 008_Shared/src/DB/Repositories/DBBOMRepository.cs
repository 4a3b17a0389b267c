using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBBOMRepository(IServiceScopeFactory scopeFactory) : DBRepository<BOM>(scopeFactory), IBOMRepository
{
}
