/*
 * Reads document statuses, optionally with includes and soft-deleted rows.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IDocumentStatusService
{
    Task<List<DocumentStatus>> GetAllAsync(string[]? includes = null, bool includeDeleted = false);
}
