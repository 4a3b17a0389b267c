using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBCompanyRepository(IServiceScopeFactory scopeFactory) : DBRepository<Company>(scopeFactory), ICompanyRepository
{
}
