/*
 * Gives each entity table the same reads and writes. Reads go through QueryAsync or FindByIdAsync
 * as untracked queries, so the entities they return are detached. Writes go through UpsertAsync,
 * which SyncManyAsync and SyncAllAsync call for each item and DocumentService also calls inside
 * its own context and transaction.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

/// <summary>
/// The repository of one table. Each call takes a short-lived AppDbContext from a scope of its
/// own, so one instance can be held by a singleton (DBSyncManager) and used by concurrent callers.
/// </summary>
public class DBRepository<T> : IRepository<T> where T : BaseEntity, new()
{
    private readonly IServiceScopeFactory _scopeFactory;

    public DBRepository(IServiceScopeFactory scopeFactory)
    {
        _scopeFactory = scopeFactory;
    }

    protected Task<TResult> UseAsync<TResult>(Func<AppDbContext, Task<TResult>> work) => _scopeFactory.UseContextAsync(work);

    protected Task<List<T>> QueryAsync(Expression<Func<T, bool>> predicate, string[]? includes = null) =>
        UseAsync(context => context.Set<T>().AsNoTracking().IncludePaths(includes).Where(predicate).ToListAsync());

    /// <summary>
    /// MaxAsync over the nullable cast returns null for an empty set instead of throwing, which is
    /// why UpdatedAt is cast to DateTime?.
    /// </summary>
    protected Task<DateTime?> LastUpdatedAtAsync(Expression<Func<T, bool>> predicate) =>
        UseAsync(context => context.Set<T>().Where(predicate).MaxAsync(e => (DateTime?)e.UpdatedAt));

    /// <summary>
    /// Finds the row by Id whether or not it is soft-deleted.
    /// </summary>
    public Task<T?> FindByIdAsync(Guid id, params string[]? includes) =>
        UseAsync(context => context.Set<T>().AsNoTracking().IncludePaths(includes).FirstOrDefaultAsync(e => e.Id == id));

    public Task<List<T>> GetAllAsync(string[]? includes = null, bool includeDeleted = false) =>
        QueryAsync(e => includeDeleted || !e.IsDeleted, includes);

    public Task<List<T>> GetByIdsAsync(IEnumerable<Guid> ids)
    {
        // The cast to Guid? makes the list match the nullable Id column, so Contains can be
        // translated into an IN query.
        var list = ids.Select(id => (Guid?)id).ToList();
        return QueryAsync(e => list.Contains(e.Id));
    }

    public Task<List<T>> FindAllAsync(Expression<Func<T, bool>> predicate, params string[]? includes) =>
        QueryAsync(predicate, includes);

    /// <summary>
    /// The bound is inclusive, and soft-deleted rows are not filtered out.
    /// </summary>
    public Task<List<T>> GetUpdatedSinceAsync(DateTime since) => QueryAsync(e => e.UpdatedAt >= since);

    public Task<DateTime?> GetLastUpdatedAt() => LastUpdatedAtAsync(e => true);

    public Task SyncAsync(T item) => SyncManyAsync([item]);

    /// <summary>
    /// All items share one context and one SaveChangesAsync. FindAsync in UpsertAsync looks at
    /// tracked rows first, so two items with the same Id end up as one row that holds the later
    /// item's values.
    /// </summary>
    public virtual Task SyncManyAsync(List<T> items) => UseAsync(async context =>
    {
        foreach (var item in items.Where(i => i != null))
        {
            await UpsertAsync(context, item);
        }
        return await context.SaveChangesAsync();
    });

    public Task SyncAllAsync(List<T> items) => UseAsync(async context =>
    {
        var ids = items.Where(i => i?.Id != null).Select(i => i.Id).ToList();
        await using var transaction = await context.Database.BeginTransactionAsync();
        // Rows whose Id is not among the items are deleted in the database at once, before any
        // upsert, and an empty list clears the table. The delete runs inside the transaction, so
        // if a later step throws, disposing the uncommitted transaction rolls it back.
        await context.Set<T>().Where(e => !ids.Contains(e.Id)).ExecuteDeleteAsync();
        foreach (var item in items.Where(i => i != null))
        {
            await UpsertAsync(context, item);
        }
        await context.SaveChangesAsync();
        await transaction.CommitAsync();
        return true;
    });

    /// <summary>
    /// Adds or updates the row of <paramref name="item"/> (a new Id if it has none) from its scalar
    /// columns only; a reference that is set fills its foreign key, but is never inserted itself.
    /// </summary>
    internal static async Task UpsertAsync(AppDbContext context, T item)
    {
        item.Id ??= Guid.NewGuid();
        var entityType = context.Model.FindEntityType(typeof(T))!;
        // For each single reference held on this side, the referenced entity's Id is copied into
        // the first foreign key property, so setting only the navigation still fills the column.
        foreach (var navigation in entityType.GetNavigations().Where(n => n.IsOnDependent && !n.IsCollection))
        {
            if (navigation.PropertyInfo?.GetValue(item) is BaseEntity { Id: not null } target)
            {
                navigation.ForeignKey.Properties[0].PropertyInfo?.SetValue(item, target.Id);
            }
        }

        var row = await context.Set<T>().FindAsync(item.Id);
        if (row == null)
        {
            row = new T();
            foreach (var property in entityType.GetProperties().Where(p => p.PropertyInfo != null))
            {
                property.PropertyInfo!.SetValue(row, property.PropertyInfo.GetValue(item));
            }
            context.Add(row);
        }
        else
        {
            context.Entry(row).CurrentValues.SetValues(item);
        }
    }
}
