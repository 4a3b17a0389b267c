using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBLotTypeRepository(IServiceScopeFactory scopeFactory) : DBRepository<LotType>(scopeFactory), ILotTypeRepository
{
}
