using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBPackSpecMaterialRepository(IServiceScopeFactory scopeFactory) : DBRepository<PackSpecMaterial>(scopeFactory), IPackSpecMaterialRepository
{
}
