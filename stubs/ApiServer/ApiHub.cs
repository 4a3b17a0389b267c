// Stand-in for the product's API server: each IApiHub method answers from this server's own
// database through Shared's repositories and services.
using Microsoft.AspNetCore.SignalR;
using Reporting.Services;
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace ApiServer;

public class ApiHub : Hub<IApiHubClient>, IApiHub
{
    private readonly IServiceProvider _services;

    public ApiHub(IServiceProvider services)
    {
        _services = services;
    }

    private IRepository<T> Repository<T>() where T : BaseEntity => _services.GetRequiredService<IRepository<T>>();

    private T Service<T>() where T : notnull => _services.GetRequiredService<T>();

    private Task<List<T>> All<T>() where T : BaseEntity => Repository<T>().GetAllAsync(null, true);

    public Task<List<Customer>> Customer_GetAllAsync() => All<Customer>();
    public Task<List<Customer>> Customer_GetUpdatedSinceAsync(DateTime since) => Repository<Customer>().GetUpdatedSinceAsync(since);

    public Task<List<EggGrade>> EggGrade_GetAllAsync() => All<EggGrade>();
    public Task<List<EggGrade>> EggGrade_GetUpdatedSinceAsync(DateTime since) => Repository<EggGrade>().GetUpdatedSinceAsync(since);

    public Task<List<EggProductionSystem>> EggProductionSystem_GetAllAsync() => All<EggProductionSystem>();
    public Task<List<EggProductionSystem>> EggProductionSystem_GetUpdatedSinceAsync(DateTime since) => Repository<EggProductionSystem>().GetUpdatedSinceAsync(since);

    public Task<List<EggSize>> EggSize_GetAllAsync() => All<EggSize>();
    public Task<List<EggSize>> EggSize_GetUpdatedSinceAsync(DateTime since) => Repository<EggSize>().GetUpdatedSinceAsync(since);

    public Task<List<Employee>> Employee_GetAllAsync() => All<Employee>();
    public Task<List<Employee>> Employee_GetUpdatedSinceAsync(DateTime since) => Repository<Employee>().GetUpdatedSinceAsync(since);

    public Task<List<LocationType>> LocationType_GetAllAsync() => All<LocationType>();
    public Task<List<LocationType>> LocationType_GetUpdatedSinceAsync(DateTime since) => Repository<LocationType>().GetUpdatedSinceAsync(since);

    public Task<List<LotType>> LotType_GetAllAsync() => All<LotType>();
    public Task<List<LotType>> LotType_GetUpdatedSinceAsync(DateTime since) => Repository<LotType>().GetUpdatedSinceAsync(since);

    public Task<List<UOM>> UOM_GetAllAsync() => All<UOM>();
    public Task<List<UOM>> UOM_GetUpdatedSinceAsync(DateTime since) => Repository<UOM>().GetUpdatedSinceAsync(since);

    public Task<List<Driver>> Driver_GetAllAsync() => All<Driver>();
    public Task<List<Driver>> Driver_GetUpdatedSinceAsync(DateTime since) => Repository<Driver>().GetUpdatedSinceAsync(since);

    public Task<List<Location>> Location_GetAllAsync() => All<Location>();
    public Task<List<Location>> Location_GetUpdatedSinceAsync(DateTime since) => Repository<Location>().GetUpdatedSinceAsync(since);

    public Task<List<HandlingUnitType>> HandlingUnitType_GetAllAsync() => All<HandlingUnitType>();
    public Task<List<HandlingUnitType>> HandlingUnitType_GetUpdatedSinceAsync(DateTime since) => Repository<HandlingUnitType>().GetUpdatedSinceAsync(since);

    public Task<List<Product>> Product_GetAllAsync() => All<Product>();
    public Task<List<Product>> Product_GetUpdatedSinceAsync(DateTime since) => Repository<Product>().GetUpdatedSinceAsync(since);

    public Task<List<Series>> Series_GetAllAsync() => All<Series>();
    public Task<List<Series>> Series_GetUpdatedSinceAsync(DateTime since) => Repository<Series>().GetUpdatedSinceAsync(since);

    public Task<List<Supplier>> Supplier_GetAllAsync() => All<Supplier>();
    public Task<List<Supplier>> Supplier_GetUpdatedSinceAsync(DateTime since) => Repository<Supplier>().GetUpdatedSinceAsync(since);

    public Task<List<User>> User_GetAllAsync() => All<User>();
    public Task<List<User>> User_GetUpdatedSinceAsync(DateTime since) => Repository<User>().GetUpdatedSinceAsync(since);

    public Task<List<UOMCategory>> UOMCategory_GetAllAsync() => All<UOMCategory>();
    public Task<List<UOMCategory>> UOMCategory_GetUpdatedSinceAsync(DateTime since) => Repository<UOMCategory>().GetUpdatedSinceAsync(since);

    public Task<List<Vehicle>> Vehicle_GetAllAsync() => All<Vehicle>();
    public Task<List<Vehicle>> Vehicle_GetUpdatedSinceAsync(DateTime since) => Repository<Vehicle>().GetUpdatedSinceAsync(since);

    public async Task<Company?> Company_GetAsync() => (await All<Company>()).FirstOrDefault();

    public Task<List<ProductHandlingUnitTypeMapping>> ProductHandlingUnitTypeMapping_GetAllAsync(ProductHandlingUnitTypeMapping? filter, string[] includes, bool includeDeleted) =>
        Repository<ProductHandlingUnitTypeMapping>().GetAllAsync(includes, includeDeleted);

    public Task<List<PackSpec>> PackSpec_GetAllAsync(string[] includes, bool includeDeleted) => Repository<PackSpec>().GetAllAsync(includes, includeDeleted);

    public Task<List<PackSpecLevel>> PackSpecLevel_GetAllAsync(string[] includes, bool includeDeleted) => Repository<PackSpecLevel>().GetAllAsync(includes, includeDeleted);

    public Task<List<PackSpecMaterial>> PackSpecMaterial_GetAllAsync() => All<PackSpecMaterial>();

    public Task<List<PackSpecProduct>> PackSpecProduct_GetAllAsync() => All<PackSpecProduct>();

    public Task<List<Terminal>> Terminal_GetAllAsync() => All<Terminal>();

    public Task Terminal_UpdateAsync(Terminal terminal) => Repository<Terminal>().SyncAsync(terminal);

    public Task<List<TerminalTemplate>> TerminalTemplate_GetAllAsync() => All<TerminalTemplate>();

    public Task<List<TerminalTemplateScreen>> TerminalTemplateScreen_GetAllAsync() => All<TerminalTemplateScreen>();

    public Task HandlingUnit_SyncManyAsync(List<HandlingUnit> handlingUnits) => HandlingUnits.SyncManyAsync(handlingUnits);

    public Task<DateTime?> HandlingUnit_GetLastUpdatedAtAsync(HandlingUnitFilter filter) => HandlingUnits.GetLastUpdatedAtAsync(filter);

    public Task<List<HandlingUnit>> HandlingUnit_GetAllAsync(HandlingUnitFilter filter) => HandlingUnits.GetAllAsync(filter);

    public Task<List<HandlingUnit>> HandlingUnit_GetUpdatedSinceAsync(DateTime since, HandlingUnitFilter filter) => HandlingUnits.GetUpdatedSinceAsync(since, filter);

    public Task Lot_SyncManyAsync(List<Lot> lots) => Lots.SyncManyAsync(lots);

    public Task<DateTime?> Lot_GetLastUpdatedAtAsync(LotFilter filter) => Lots.GetLastUpdatedAtAsync(filter);

    public Task<List<Lot>> Lot_GetAllAsync(LotFilter filter) => Lots.GetAllAsync(filter);

    public Task<List<Lot>> Lot_GetUpdatedSinceAsync(DateTime since, LotFilter filter) => Lots.GetUpdatedSinceAsync(since, filter);

    public Task<DateTime?> Document_GetLastUpdatedAtAsync(Guid? seriesId, Guid? locationId = null) => Documents.GetLastUpdatedAtAsync(seriesId, locationId);

    /// <summary>
    /// Stores the documents with their lines and allocations and answers with the stored copies.
    /// </summary>
    public async Task<List<Document>> Document_SyncManyAsync(List<Document> documents)
    {
        await Documents.SyncManyAsync(documents);
        return await Documents.GetByIdsAsync(documents.Where(d => d?.Id != null).Select(d => d.Id!.Value));
    }

    public Task<List<Document>> Document_GetAllAsync(Guid? seriesId, string[] includes, Guid? locationId = null) => Documents.GetAllAsync(seriesId!.Value, includes, locationId);

    public Task<List<Document>> Document_GetUpdatedSinceAsync(DateTime since, Guid? seriesId, string[] includes, Guid? locationId = null) => Documents.GetUpdatedSinceAsync(since, seriesId!.Value, includes, locationId);

    public Task<List<ReportFile>> ReportFile_GetAllAsync(bool includeDeleted) => ReportFiles.GetUpdatedSinceAsync(null, includeDeleted);

    public Task<List<ReportFile>> ReportFile_GetUpdatedSinceAsync(DateTime since, bool includeDeleted) => ReportFiles.GetUpdatedSinceAsync(since, includeDeleted);

    private IHandlingUnitRepository HandlingUnits => _services.GetRequiredService<IHandlingUnitRepository>();

    private ILotRepository Lots => _services.GetRequiredService<ILotRepository>();

    private IDocumentRepository Documents => _services.GetRequiredService<IDocumentRepository>();

    private LocalReportFileService ReportFiles => _services.GetRequiredService<LocalReportFileService>();

    public Task<List<ReportFile>> ReportFile_GetByTypeIdAsync(Guid typeId) => ReportFiles.GetByTypeIdAsync(typeId);

    public Task ReportFile_SyncManyAsync(List<ReportFile> reportFiles) => ReportFiles.SyncManyAsync(reportFiles);

    public Task<List<BOM>> BOM_GetByProductIdAsync(Guid productId, string[]? includes) => Service<IBOMService>().GetByProductIdAsync(productId, includes);

    public Task<Document?> Document_FindByIdAsync(Guid id, string[]? includes) => Service<IDocumentService>().FindByIdAsync(id, includes);

    public Task<List<Document>> Document_GetByIdsAsync(IEnumerable<Guid> ids) => Service<IDocumentService>().GetByIdsAsync(ids);

    public Task<Document> Document_SaveDocumentAsync(Document document) => Service<IDocumentService>().SaveDocumentAsync(document);

    public Task Document_SetDocumentStatusAsync(Guid documentId, string statusCode) => Service<IDocumentService>().SetDocumentStatusAsync(documentId, statusCode);

    public Task<Document?> Document_GetFirstAsync(Guid documentTypeId, Guid seriesId, string[]? includes) => Service<IDocumentService>().GetFirstAsync(documentTypeId, seriesId, includes);

    public Task<Document?> Document_GetLastAsync(Guid documentTypeId, Guid seriesId, string[]? includes) => Service<IDocumentService>().GetLastAsync(documentTypeId, seriesId, includes);

    public Task<Document?> Document_GetNextAsync(Guid documentTypeId, Guid seriesId, Guid currentDocumentId, string[]? includes) => Service<IDocumentService>().GetNextAsync(documentTypeId, seriesId, currentDocumentId, includes);

    public Task<Document?> Document_GetPreviousAsync(Guid documentTypeId, Guid seriesId, Guid currentDocumentId, string[]? includes) => Service<IDocumentService>().GetPreviousAsync(documentTypeId, seriesId, currentDocumentId, includes);

    public Task<List<Document>> Document_GetDocumentWithRelatedList(Guid documentId, string[]? includes) => Service<IDocumentService>().GetDocumentWithRelatedList(documentId, includes);

    public Task<List<DocumentStatus>> DocumentStatus_GetAllAsync(string[]? includes, bool includeDeleted) => Service<IDocumentStatusService>().GetAllAsync(includes, includeDeleted);

    public Task<List<DocumentTypeDocumentStatusMapping>> DocumentTypeDocumentStatusMapping_GetAllAsync(string[]? includes, bool includeDeleted) => Service<IDocumentTypeDocumentStatusMappingService>().GetAllAsync(includes, includeDeleted);

    public Task<List<DocumentTypeDocumentStatusMapping>> DocumentTypeDocumentStatusMapping_GetByDocumentTypeIdAsync(Guid documentTypeId, string[]? includes) => Service<IDocumentTypeDocumentStatusMappingService>().GetByDocumentTypeIdAsync(documentTypeId, includes);

    public Task<List<DocumentType>> DocumentType_GetAllAsync(string[]? includes, bool includeDeleted) => Service<IDocumentTypeService>().GetAllAsync(includes, includeDeleted);

    public Task<List<HandlingUnit>> HandlingUnit_GetByIdsAsync(IEnumerable<Guid> ids) => Service<IHandlingUnitService>().GetByIdsAsync(ids);

    public Task<List<StockLevel>> Inventory_GetStockLevelsAsync(InventoryFilter filter) => Service<IInventoryService>().GetStockLevelsAsync(filter);

    public Task<StockBalance> Inventory_GetStockBalanceAsync(Guid productId) => Service<IInventoryService>().GetStockBalanceAsync(productId);

    public Task<List<Location>> Location_GetAllByFilterAsync(LocationFilter filter) => Service<ILocationService>().GetAllAsync(filter);

    public Task<Location?> Location_FindByIdAsync(Guid id, string[]? includes) => Service<ILocationService>().FindByIdAsync(id, includes);

    public Task<Product?> Product_FindByIdAsync(Guid id, string[]? includes) => Service<IProductService>().FindByIdAsync(id, includes);

    public Task<Product?> Product_FindByReferenceAsync(string reference, string[]? includes) => Service<IProductService>().FindByReferenceAsync(reference, includes);

    public Task<List<Product>> Product_GetAllByFilterAsync(ProductFilter? filter, string[]? includes) => Service<IProductService>().GetAllAsync(filter, includes);

    public Task<List<ProductType>> ProductType_GetAllAsync(string[]? includes, bool includeDeleted) => Service<IProductTypeService>().GetAllAsync(includes, includeDeleted);

    public Task<List<ProductionState>> ProductionState_GetAllAsync(string[]? includes, bool includeDeleted) => Service<IProductionStateService>().GetAllAsync(includes, includeDeleted);

    public Task<Series?> Series_FindByIdAsync(Guid id, string[]? includes) => Service<ISeriesService>().FindByIdAsync(id, includes);

    public Task<Terminal?> Terminal_FindByIdAsync(Guid id, string[]? includes) => Service<ITerminalService>().FindByIdAsync(id, includes);

    public Task<Terminal> Terminal_SaveAsync(Terminal terminal) => Service<ITerminalService>().SaveAsync(terminal);

    public Task<List<Supplier>> Supplier_GetAllWithIncludesAsync(string[]? includes) => Service<ISupplierService>().GetAllAsync(includes);
}
