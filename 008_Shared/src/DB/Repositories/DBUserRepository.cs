using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBUserRepository(IServiceScopeFactory scopeFactory) : DBRepository<User>(scopeFactory), IUserRepository
{
}
