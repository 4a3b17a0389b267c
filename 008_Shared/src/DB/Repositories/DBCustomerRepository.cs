using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBCustomerRepository(IServiceScopeFactory scopeFactory) : DBRepository<Customer>(scopeFactory), ICustomerRepository
{
}
