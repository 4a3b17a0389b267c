using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBUOMCategoryRepository(IServiceScopeFactory scopeFactory) : DBRepository<UOMCategory>(scopeFactory), IUOMCategoryRepository
{
}
