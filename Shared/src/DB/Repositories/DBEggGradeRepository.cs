/*
 * Stores EggGrade rows through the DBRepository base and adds no calls; the scope factory goes
 * straight to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBEggGradeRepository : DBRepository<EggGrade>, IEggGradeRepository
{
    public DBEggGradeRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }
}
