using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBEmployeeRepository(IServiceScopeFactory scopeFactory) : DBRepository<Employee>(scopeFactory), IEmployeeRepository
{
}
