/*
 * Extension helpers for the repositories. UseContextAsync gives each piece of work its own scope
 * and AppDbContext, disposed once the work's task ends, so calls never share a context.
 * IncludePaths applies string include paths in order and returns the query unchanged when the
 * array is null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.DbContexts;

namespace Shared.DB;

internal static class DBHelper
{
    /// <summary>Runs <paramref name="work"/> on a short-lived AppDbContext from a new scope.</summary>
    public static async Task<TResult> UseContextAsync<TResult>(this IServiceScopeFactory scopeFactory, Func<AppDbContext, Task<TResult>> work)
    {
        await using var scope = scopeFactory.CreateAsyncScope();
        return await work(scope.ServiceProvider.GetRequiredService<AppDbContext>());
    }

    /// <summary>Includes each navigation path ("DocumentLines.DocumentLineAllocations").</summary>
    public static IQueryable<T> IncludePaths<T>(this IQueryable<T> query, string[]? includes) where T : class =>
        includes == null ? query : includes.Aggregate(query, (current, path) => current.Include(path));
}
