using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

/// <summary>
/// Documents, saved and synced with their lines, allocations and packaging material allocations.
/// </summary>
public interface IDocumentRepository : IRepository<Document>
{
    /// <summary>Newest UpdatedAt of a series; with a location, only of documents that move stock from or to it.</summary>
    Task<DateTime?> GetLastUpdatedAtAsync(Guid? seriesId, Guid? locationId = null);
    Task<List<Document>> GetAllAsync(Guid seriesId, string[]? includes = null, Guid? locationId = null);
    Task<List<Document>> GetUpdatedSinceAsync(DateTime since, Guid seriesId, string[]? includes = null, Guid? locationId = null);
    Task<List<Document>> GetAllOfType(Guid documentTypeId, string[]? includes = null);
}
