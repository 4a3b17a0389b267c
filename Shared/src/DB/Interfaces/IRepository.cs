using System.Linq.Expressions;
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

/// <summary>
/// The calls every table's repository answers. Reads leave deleted rows out only where they take
/// includeDeleted; sync reads (GetUpdatedSinceAsync, the filtered forms) return them too, so that
/// deletions travel.
/// </summary>
public interface IRepository<T> where T : BaseEntity
{
    Task<T?> FindByIdAsync(Guid id, params string[]? includes);
    Task<List<T>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
    Task<List<T>> GetByIdsAsync(IEnumerable<Guid> ids);
    Task<List<T>> FindAllAsync(Expression<Func<T, bool>> predicate, params string[]? includes);
    /// <summary>Rows changed at or after <paramref name="since"/>.</summary>
    Task<List<T>> GetUpdatedSinceAsync(DateTime since);
    /// <summary>The newest UpdatedAt, or null for an empty table.</summary>
    Task<DateTime?> GetLastUpdatedAt();
    Task SyncAsync(T item);
    /// <summary>Upserts by Id, keeping the incoming UpdatedAt; null elements are skipped.</summary>
    Task SyncManyAsync(List<T> items);
    /// <summary>Takes the list as the whole table: upserts it and removes the rows it lacks.</summary>
    Task SyncAllAsync(List<T> items);
}
