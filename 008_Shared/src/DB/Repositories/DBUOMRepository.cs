using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBUOMRepository(IServiceScopeFactory scopeFactory) : DBRepository<UOM>(scopeFactory), IUOMRepository
{
}
