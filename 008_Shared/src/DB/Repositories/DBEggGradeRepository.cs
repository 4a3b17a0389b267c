using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBEggGradeRepository(IServiceScopeFactory scopeFactory) : DBRepository<EggGrade>(scopeFactory), IEggGradeRepository
{
}
