using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBPackagingMaterialAllocationRepository(IServiceScopeFactory scopeFactory) : DBRepository<PackagingMaterialAllocation>(scopeFactory), IPackagingMaterialAllocationRepository
{
}
