/*
 * Reads and saves documents with their child rows. The scoped reads share one predicate,
 * InSeriesAt, passed as an expression to the base QueryAsync or LastUpdatedAtAsync, so the series,
 * time and location tests run inside the query. SyncManyAsync stages each non-null document's
 * graph through SaveGraphAsync on one context, then saves once.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBDocumentRepository : DBRepository<Document>, IDocumentRepository
{
    public DBDocumentRepository(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }

    /// <summary>
    /// A null seriesId drops the series test, giving the newest UpdatedAt over all series. A
    /// location also counts documents whose line allocations move stock from or to it.
    /// </summary>
    public Task<DateTime?> GetLastUpdatedAtAsync(Guid? seriesId, Guid? locationId = null) =>
        LastUpdatedAtAsync(InSeriesAt(seriesId, locationId));

    public Task<List<Document>> GetAllAsync(Guid seriesId, string[]? includes = null, Guid? locationId = null) =>
        QueryAsync(InSeriesAt(seriesId, locationId), includes);

    /// <summary>
    /// The since test is inclusive, so a document stamped exactly at the previous sync time is
    /// returned again.
    /// </summary>
    public Task<List<Document>> GetUpdatedSinceAsync(DateTime since, Guid seriesId, string[]? includes = null, Guid? locationId = null) =>
        QueryAsync(InSeriesAt(seriesId, locationId, since), includes);

    /// <summary>Documents of a series (updated since a time); with a location, only those that move stock from or to it.</summary>
    private static Expression<Func<Document, bool>> InSeriesAt(Guid? seriesId, Guid? locationId, DateTime? since = null) =>
        d => (seriesId == null || d.SeriesId == seriesId)
            && (since == null || d.UpdatedAt >= since)
            && (locationId == null
                || d.OriginLocationId == locationId
                || d.DestinationLocationId == locationId
                || d.DocumentLines!.Any(l => l.DocumentLineAllocations!.Any(a =>
                    a.OriginLocationId == locationId || a.DestinationLocationId == locationId)));

    /// <summary>
    /// Filters on the type id only, across every series and location.
    /// </summary>
    public Task<List<Document>> GetAllOfType(Guid documentTypeId, string[]? includes = null) =>
        QueryAsync(d => d.DocumentTypeId == documentTypeId, includes);

    public override Task SyncManyAsync(List<Document> items) => UseAsync(async context =>
    {
        foreach (var document in items.Where(d => d != null))
        {
            await SaveGraphAsync(context, document);
        }
        // SaveGraphAsync only stages changes. This single SaveChanges writes the whole batch and
        // returns the number of rows affected.
        return await context.SaveChangesAsync();
    });

    /// <summary>
    /// Upserts the document and, where its lists are loaded, its lines, their allocations and its
    /// packaging material allocations; rows of the document missing from a loaded list are removed.
    /// Nothing is saved until the caller's SaveChanges.
    /// </summary>
    internal static async Task SaveGraphAsync(AppDbContext context, Document document)
    {
        await DBRepository<Document>.UpsertAsync(context, document);

        // A null list means the lines were not loaded, so stored lines and their allocations stay.
        // An empty list removes them all.
        if (document.DocumentLines != null)
        {
            foreach (var line in document.DocumentLines)
            {
                // Foreign keys are copied from the parent before each upsert, so children sent
                // without them still attach to this document.
                line.DocumentId = document.Id;
                await DBRepository<DocumentLine>.UpsertAsync(context, line);
                foreach (var allocation in line.DocumentLineAllocations ?? [])
                {
                    allocation.DocumentLineId = line.Id;
                    await DBRepository<DocumentLineAllocation>.UpsertAsync(context, allocation);
                }
            }

            var lineIds = document.DocumentLines.Select(l => l.Id).ToList();
            // A line whose allocation list is null keeps every stored allocation. Only lines with
            // a loaded list have their allocations replaced.
            var keptAllocationLineIds = document.DocumentLines.Where(l => l.DocumentLineAllocations == null).Select(l => l.Id).ToList();
            var allocationIds = document.DocumentLines.SelectMany(l => l.DocumentLineAllocations ?? []).Select(a => a.Id).ToList();
            var storedLineIds = context.DocumentLines.Where(l => l.DocumentId == document.Id).Select(l => l.Id);
            // For example, stored line L1 holds A1 and A2, and the incoming L1 lists only A1: A2
            // is removed. A stored line L2 absent from the list loses all its allocations here and
            // is itself removed below. storedLineIds stays a query, so it runs as a subquery.
            context.RemoveRange(await context.DocumentLineAllocations
                .Where(a => storedLineIds.Contains(a.DocumentLineId) && !keptAllocationLineIds.Contains(a.DocumentLineId) && !allocationIds.Contains(a.Id))
                .ToListAsync());
            context.RemoveRange(await context.DocumentLines
                .Where(l => l.DocumentId == document.Id && !lineIds.Contains(l.Id))
                .ToListAsync());
        }

        // The same rule applies one level up: a null list leaves stored packaging allocations
        // alone, and a loaded list becomes the stored set.
        if (document.PackagingMaterialAllocations != null)
        {
            foreach (var allocation in document.PackagingMaterialAllocations)
            {
                allocation.DocumentId = document.Id;
                await DBRepository<PackagingMaterialAllocation>.UpsertAsync(context, allocation);
            }
            var allocationIds = document.PackagingMaterialAllocations.Select(a => a.Id).ToList();
            context.RemoveRange(await context.PackagingMaterialAllocations
                .Where(a => a.DocumentId == document.Id && !allocationIds.Contains(a.Id))
                .ToListAsync());
        }
    }
}
