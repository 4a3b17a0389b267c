using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBCountryRepository(IServiceScopeFactory scopeFactory) : DBRepository<Country>(scopeFactory), ICountryRepository
{
}
