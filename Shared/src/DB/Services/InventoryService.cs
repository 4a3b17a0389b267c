/*
 * Computes stock from document line allocations. GetMovesAsync pairs each non-deleted allocation
 * with the status mapping of its document whenever that mapping moves something.
 * GetStockLevelsAsync sums these pairs per location, lot, handling unit and unit, while
 * GetStockBalanceAsync converts them to the product's unit and adds them into a single total.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.Interfaces;

namespace Shared.DB.Services;

/// <summary>
/// Stock from the allocations of documents whose current status mapping moves it: MovesStockIn
/// adds at the destination location and handling unit, MovesStockOut takes away at the origin; a side
/// without a location moves no stock. MovesIncoming and MovesOutgoing mark quantities still to come
/// in or go out.
/// </summary>
public class InventoryService : IInventoryService
{
    private readonly IServiceScopeFactory _scopeFactory;

    public InventoryService(IServiceScopeFactory scopeFactory)
    {
        _scopeFactory = scopeFactory;
    }

    public async Task<List<StockLevel>> GetStockLevelsAsync(InventoryFilter filter)
    {
        var moves = await GetMovesAsync(filter.ProductId);
        // Each distinct key gets its own level, so the same product held in two units of measure
        // stays in two rows and is not converted.
        var levels = new Dictionary<(Guid? ProductId, Guid? LocationId, Guid? LotId, Guid? HandlingUnitId, Guid? UOMId), StockLevel>();

        void Add(DocumentLineAllocation a, Location? location, Guid? locationId, HandlingUnit? handlingUnit, Guid? handlingUnitId,
            double quantity, double outgoing)
        {
            var key = (a.ProductId, locationId, a.LotId, handlingUnitId, a.UOMId);
            if (!levels.TryGetValue(key, out var level))
            {
                levels[key] = level = new StockLevel
                {
                    Product = a.Product, Location = location, Lot = a.Lot, HandlingUnit = handlingUnit, UOM = a.UOM,
                    UOMFactor = a.UOM?.Factor ?? 1,
                };
            }
            // Quantity counts physical stock, while Available also subtracts what is marked to go
            // out.
            level.Quantity += quantity;
            level.Available += quantity - outgoing;
        }

        foreach (var (a, mapping) in moves)
        {
            if (mapping.MovesStockIn && a.DestinationLocationId != null)
            {
                Add(a, a.DestinationLocation, a.DestinationLocationId, a.DestinationHandlingUnit, a.DestinationHandlingUnitId, a.Quantity, 0);
            }
            // Stock out and outgoing share one call so that both land on the same origin key. An
            // allocation of 10 that only moves stock out gives Quantity -10 and Available -10; one
            // that only marks outgoing gives Quantity 0 and Available -10.
            if ((mapping.MovesStockOut || mapping.MovesOutgoing) && a.OriginLocationId != null)
            {
                Add(a, a.OriginLocation, a.OriginLocationId, a.OriginHandlingUnit, a.OriginHandlingUnitId,
                    mapping.MovesStockOut ? -a.Quantity : 0, mapping.MovesOutgoing ? a.Quantity : 0);
            }
        }

        return levels
            .Where(l => Math.Abs(l.Value.Quantity) > 1e-9
                && (filter.LocationId == null || l.Key.LocationId == filter.LocationId)
                && (filter.HandlingUnitId == null || l.Key.HandlingUnitId == filter.HandlingUnitId))
            .Select(l => l.Value)
            .ToList();
    }

    public async Task<StockBalance> GetStockBalanceAsync(Guid productId)
    {
        // A missing product yields 0, and a zero factor falls back to 1 below, so the division
        // never divides by zero.
        var productFactor = await _scopeFactory.UseContextAsync(context => context.Products
            .Where(p => p.Id == productId).Select(p => p.UOM == null ? 1 : p.UOM.Factor).FirstOrDefaultAsync());
        var balance = new StockBalance();
        foreach (var (a, mapping) in await GetMovesAsync(productId))
        {
            // Converts the quantity to the product's unit: 2 of a unit with factor 12, for a
            // product whose unit has factor 6, gives 2 × 12 / 6 = 4.
            var quantity = a.Quantity * (a.UOM?.Factor ?? 1) / (productFactor == 0 ? 1 : productFactor);
            balance.Stock += (mapping.MovesStockIn && a.DestinationLocationId != null ? quantity : 0)
                - (mapping.MovesStockOut && a.OriginLocationId != null ? quantity : 0);
            // Incoming and outgoing amounts are counted whether or not the allocation has
            // locations.
            balance.Incoming += mapping.MovesIncoming ? quantity : 0;
            balance.Outgoing += mapping.MovesOutgoing ? quantity : 0;
        }
        balance.Available = balance.Stock - balance.Outgoing;
        return balance;
    }

    /// <summary>The allocations (of one product, if given) of documents whose status mapping moves anything, with that mapping.</summary>
    private Task<List<(DocumentLineAllocation, DocumentTypeDocumentStatusMapping)>> GetMovesAsync(Guid? productId) =>
        _scopeFactory.UseContextAsync(async context =>
        {
            var mappings = await context.DocumentTypeDocumentStatusMappings.AsNoTracking()
                .Where(m => !m.IsDeleted && (m.MovesStockIn || m.MovesStockOut || m.MovesIncoming || m.MovesOutgoing))
                .ToListAsync();
            var documents = await context.Documents.AsNoTracking().Where(d => !d.IsDeleted)
                .Select(d => new { d.Id, d.DocumentTypeId, d.DocumentStatusId }).ToListAsync();
            // Documents whose type and status match no moving mapping are dropped. If several
            // mappings match, the first one found is used.
            var mappingOfDocument = documents
                .Select(d => (d.Id, Mapping: mappings.FirstOrDefault(m => m.DocumentTypeId == d.DocumentTypeId && m.DocumentStatusId == d.DocumentStatusId)))
                .Where(d => d.Mapping != null)
                .ToDictionary(d => d.Id!.Value, d => d.Mapping!);
            // The cast to Guid? lets Contains compare against the nullable DocumentId column.
            var documentIds = mappingOfDocument.Keys.Select(id => (Guid?)id).ToList();
            var documentOfLine = await context.DocumentLines.AsNoTracking()
                .Where(l => !l.IsDeleted && documentIds.Contains(l.DocumentId))
                .ToDictionaryAsync(l => l.Id!.Value, l => l.DocumentId!.Value);
            var lineIds = documentOfLine.Keys.Select(id => (Guid?)id).ToList();
            var allocations = await context.DocumentLineAllocations.AsNoTracking()
                .Include(a => a.Product).Include(a => a.Lot).Include(a => a.UOM)
                .Include(a => a.OriginLocation).Include(a => a.DestinationLocation)
                .Include(a => a.OriginHandlingUnit).Include(a => a.DestinationHandlingUnit)
                .Where(a => !a.IsDeleted && lineIds.Contains(a.DocumentLineId) && (productId == null || a.ProductId == productId))
                .ToListAsync();
            // Both lookups succeed, because the query above kept only allocations of lines in
            // documentOfLine, and all of those lines' documents are in mappingOfDocument.
            return allocations.Select(a => (a, mappingOfDocument[documentOfLine[a.DocumentLineId!.Value]])).ToList();
        });
}
