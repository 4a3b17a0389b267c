/*
 * Saves, numbers, changes the status of and browses documents. Reads go through
 * IDocumentRepository or FindInSeriesAsync, and their results pass through OrderLines so that
 * lines come back sorted. SaveDocumentAsync prepares the whole document graph in one context and
 * transaction: it stamps times, numbers the lines, and creates new handling units and lots with
 * DBRepository's UpsertAsync before DBDocumentRepository.SaveGraphAsync receives the graph.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.DB.Repositories;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DocumentService : IDocumentService
{
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IDocumentRepository _repository;

    public DocumentService(IServiceScopeFactory scopeFactory, IDocumentRepository repository)
    {
        _scopeFactory = scopeFactory;
        _repository = repository;
    }

    public async Task<Document?> FindByIdAsync(Guid id, params string[]? includes) => OrderLines(await _repository.FindByIdAsync(id, includes));

    public Task<List<Document>> GetByIdsAsync(IEnumerable<Guid> ids) => _repository.GetByIdsAsync(ids);

    public Task<List<Document>> GetAllAsync(Guid seriesId, params string[]? includes) => _repository.GetAllAsync(seriesId, includes);

    public Task<Document> SaveDocumentAsync(Document document) => _scopeFactory.UseContextAsync(async context =>
    {
        await using var transaction = await context.Database.BeginTransactionAsync();
        var now = DateTime.UtcNow;
        // The type is looked up by the navigation's Id when that is set, otherwise by
        // DocumentTypeId. An unknown type throws, and the transaction is then never committed.
        var type = await context.DocumentTypes.FindAsync(document.DocumentType?.Id ?? document.DocumentTypeId)
            ?? throw new InvalidOperationException("Tipo de documento inválido");
        document.DocumentTypeId = type.Id;
        document.DocumentTypeCode = type.Code;

        if (document.Id == null)
        {
            var series = await context.SeriesSet.FindAsync(document.Series?.Id ?? document.SeriesId)
                ?? throw new InvalidOperationException("Série inválida");
            document.SeriesId = series.Id;
            // The new number is one more than the highest number of the same type and series, or 1
            // when there is none. With numbers 1 to 7 stored the document gets 8, and with type
            // code FT and series code A its barcode becomes FT A/8.
            document.Number = 1 + (await context.Documents
                .Where(d => d.DocumentTypeId == type.Id && d.SeriesId == series.Id)
                .MaxAsync(d => (int?)d.Number) ?? 0);
            document.Barcode = $"{type.Code} {series.Code}/{document.Number}";
            document.CreatedAt = now;
            // Lines copied from another document keep that document's ids: save them as new rows.
            foreach (var line in document.DocumentLines ?? [])
            {
                line.Id = null;
                (line.DocumentLineAllocations ?? []).ForEach(a => a.Id = null);
            }
            (document.PackagingMaterialAllocations ?? []).ForEach(a => a.Id = null);
        }
        else if (await context.Documents.FindAsync(document.Id) is { } stored)
        {
            document.Number = stored.Number;
            document.Barcode = stored.Barcode;
            document.CreatedAt = stored.CreatedAt;
        }
        document.UpdatedAt = now;

        var lineNumber = 0;
        foreach (var line in document.DocumentLines ?? [])
        {
            // Lines are renumbered 1, 2, 3 and so on in list order, replacing any LineNumber they
            // arrived with.
            line.LineNumber = ++lineNumber;
            Stamp(line, now);
            foreach (var allocation in line.DocumentLineAllocations ?? [])
            {
                Stamp(allocation, now);
                if (allocation.DestinationHandlingUnit is { Id: null } handlingUnit)
                {
                    // A new destination handling unit takes the document's series and the
                    // allocation's destination location unless it already has them.
                    handlingUnit.SeriesId ??= document.SeriesId;
                    handlingUnit.LocationId ??= allocation.DestinationLocation?.Id ?? allocation.DestinationLocationId;
                    // Stamp has to run before UpsertAsync, because Stamp sets CreatedAt only while
                    // the Id is still null and UpsertAsync assigns one.
                    Stamp(handlingUnit, now);
                    await DBRepository<HandlingUnit>.UpsertAsync(context, handlingUnit);
                }
                if (allocation.Lot is { Id: null } lot)
                {
                    lot.SeriesId ??= document.SeriesId;
                    Stamp(lot, now);
                    await DBRepository<Lot>.UpsertAsync(context, lot);
                }
            }
        }
        (document.PackagingMaterialAllocations ?? []).ForEach(a => Stamp(a, now));

        await DBDocumentRepository.SaveGraphAsync(context, document);
        await context.SaveChangesAsync();
        // None of the changes are committed until this point. An exception before it leaves the
        // transaction uncommitted when it is disposed.
        await transaction.CommitAsync();
        return document;
    });

    public Task SetDocumentStatusAsync(Guid documentId, string statusCode) => _scopeFactory.UseContextAsync(async context =>
    {
        var document = await context.Documents.FindAsync(documentId)
            ?? throw new InvalidOperationException("Documento não encontrado");
        // Loads every non-deleted mapping of the document's type, together with its status, so
        // that both the target status (by code) and the mapping of the current status can be
        // found.
        var mappings = await context.DocumentTypeDocumentStatusMappings.Include(m => m.DocumentStatus)
            .Where(m => m.DocumentTypeId == document.DocumentTypeId && !m.IsDeleted)
            .ToListAsync();
        var target = mappings.FirstOrDefault(m => m.DocumentStatus?.Code == statusCode)
            ?? throw new InvalidOperationException($"O estado '{statusCode}' não existe para este tipo de documento");
        var current = mappings.FirstOrDefault(m => m.DocumentStatusId == document.DocumentStatusId);
        // Canceling requires CanBeCanceled on the current mapping, and any other status requires a
        // current mapping that is not final. A current status with no mapping for this type allows
        // no move at all.
        var allowed = statusCode == "canceled" ? current?.CanBeCanceled == true : current != null && !current.IsFinal;
        if (!allowed)
        {
            throw new InvalidOperationException($"O documento não pode passar ao estado '{statusCode}' a partir do estado atual");
        }

        document.DocumentStatusId = target.DocumentStatusId;
        document.UpdatedAt = DateTime.UtcNow;
        return await context.SaveChangesAsync();
    });

    public Task<Document?> GetFirstAsync(Guid documentTypeId, Guid seriesId, params string[]? includes) =>
        FindInSeriesAsync(documentTypeId, seriesId, includes, (context, documents) => documents.OrderBy(d => d.Number));

    public Task<Document?> GetLastAsync(Guid documentTypeId, Guid seriesId, params string[]? includes) =>
        FindInSeriesAsync(documentTypeId, seriesId, includes, (context, documents) => documents.OrderByDescending(d => d.Number));

    /// <summary>
    /// The next document is the one with the lowest Number above the current document's. With
    /// numbers 3, 5 and 9 and the current document at 5, it returns 9; at 9, or with an unknown
    /// current Id, it returns null.
    /// </summary>
    public Task<Document?> GetNextAsync(Guid documentTypeId, Guid seriesId, Guid currentDocumentId, params string[]? includes) =>
        FindInSeriesAsync(documentTypeId, seriesId, includes, (context, documents) => documents
            .Where(d => context.Documents.Any(c => c.Id == currentDocumentId && c.Number < d.Number))
            .OrderBy(d => d.Number));

    public Task<Document?> GetPreviousAsync(Guid documentTypeId, Guid seriesId, Guid currentDocumentId, params string[]? includes) =>
        FindInSeriesAsync(documentTypeId, seriesId, includes, (context, documents) => documents
            .Where(d => context.Documents.Any(c => c.Id == currentDocumentId && c.Number > d.Number))
            .OrderByDescending(d => d.Number));

    public async Task<List<Document>> GetDocumentWithRelatedList(Guid documentId, string[]? includes = null)
    {
        var document = await _repository.FindByIdAsync(documentId, includes);
        if (document == null)
        {
            return [];
        }
        // Collects the distinct documents that the lines were copied from, leaving out the
        // document itself and lines with no origin.
        var originIds = await _scopeFactory.UseContextAsync(context => context.DocumentLines
            .Where(l => l.DocumentId == documentId && l.OriginDocumentId != null && l.OriginDocumentId != documentId)
            .Select(l => l.OriginDocumentId).Distinct().ToListAsync());
        var related = await _repository.FindAllAsync(d => originIds.Contains(d.Id), includes);
        related.ForEach(d => OrderLines(d));
        // The requested document comes first, followed by its origin documents; an unknown id
        // gives an empty list.
        return [OrderLines(document)!, .. related];
    }

    /// <summary>
    /// Keeps the non-deleted documents of one type and series, then lets the caller order or narrow
    /// the query, and the first row is returned. The context is passed in so that conditions can
    /// query other documents.
    /// </summary>
    private async Task<Document?> FindInSeriesAsync(Guid documentTypeId, Guid seriesId, string[]? includes,
        Func<AppDbContext, IQueryable<Document>, IQueryable<Document>> order) =>
        OrderLines(await _scopeFactory.UseContextAsync(context => order(context, context.Documents.AsNoTracking().IncludePaths(includes)
            .Where(d => d.DocumentTypeId == documentTypeId && d.SeriesId == seriesId && !d.IsDeleted)).FirstOrDefaultAsync()));

    /// <summary>The document with its lines, where they are loaded, in the order of their line numbers.</summary>
    private static Document? OrderLines(Document? document)
    {
        if (document?.DocumentLines != null)
        {
            document.DocumentLines = document.DocumentLines.OrderBy(l => l.LineNumber).ToList();
        }
        return document;
    }

    private static void Stamp(BaseEntity entity, DateTime now)
    {
        if (entity.Id == null)
        {
            entity.CreatedAt = now;
        }
        entity.UpdatedAt = now;
    }
}
