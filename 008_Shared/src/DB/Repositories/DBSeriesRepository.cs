using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBSeriesRepository(IServiceScopeFactory scopeFactory) : DBRepository<Series>(scopeFactory), ISeriesRepository
{
}
