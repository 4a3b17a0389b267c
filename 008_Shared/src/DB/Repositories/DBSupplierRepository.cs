using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBSupplierRepository(IServiceScopeFactory scopeFactory) : DBRepository<Supplier>(scopeFactory), ISupplierRepository
{
}
