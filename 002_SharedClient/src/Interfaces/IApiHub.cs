using Shared.Data.Entities;
using Shared.Data.Filters;

namespace Shared.Client.Interfaces;

/// <summary>
/// The API server's hub methods, one per call the programs make. The hub dispatches by name, so no
/// method is overloaded.
/// </summary>
public interface IApiHub
{
    Task<List<Customer>> Customer_GetAllAsync();
    Task<List<Customer>> Customer_GetUpdatedSinceAsync(DateTime since);
    Task<List<EggGrade>> EggGrade_GetAllAsync();
    Task<List<EggGrade>> EggGrade_GetUpdatedSinceAsync(DateTime since);
    Task<List<EggProductionSystem>> EggProductionSystem_GetAllAsync();
    Task<List<EggProductionSystem>> EggProductionSystem_GetUpdatedSinceAsync(DateTime since);
    Task<List<EggSize>> EggSize_GetAllAsync();
    Task<List<EggSize>> EggSize_GetUpdatedSinceAsync(DateTime since);
    Task<List<Employee>> Employee_GetAllAsync();
    Task<List<Employee>> Employee_GetUpdatedSinceAsync(DateTime since);
    Task<List<LocationType>> LocationType_GetAllAsync();
    Task<List<LocationType>> LocationType_GetUpdatedSinceAsync(DateTime since);
    Task<List<LotType>> LotType_GetAllAsync();
    Task<List<LotType>> LotType_GetUpdatedSinceAsync(DateTime since);
    Task<List<UOM>> UOM_GetAllAsync();
    Task<List<UOM>> UOM_GetUpdatedSinceAsync(DateTime since);
    Task<List<Driver>> Driver_GetAllAsync();
    Task<List<Driver>> Driver_GetUpdatedSinceAsync(DateTime since);
    Task<List<Location>> Location_GetAllAsync();
    Task<List<Location>> Location_GetUpdatedSinceAsync(DateTime since);
    Task<List<HandlingUnitType>> HandlingUnitType_GetAllAsync();
    Task<List<HandlingUnitType>> HandlingUnitType_GetUpdatedSinceAsync(DateTime since);
    Task<List<Product>> Product_GetAllAsync();
    Task<List<Product>> Product_GetUpdatedSinceAsync(DateTime since);
    Task<List<Series>> Series_GetAllAsync();
    Task<List<Series>> Series_GetUpdatedSinceAsync(DateTime since);
    Task<List<Supplier>> Supplier_GetAllAsync();
    Task<List<Supplier>> Supplier_GetUpdatedSinceAsync(DateTime since);
    Task<List<User>> User_GetAllAsync();
    Task<List<User>> User_GetUpdatedSinceAsync(DateTime since);
    Task<List<UOMCategory>> UOMCategory_GetAllAsync();
    Task<List<UOMCategory>> UOMCategory_GetUpdatedSinceAsync(DateTime since);
    Task<List<Vehicle>> Vehicle_GetAllAsync();
    Task<List<Vehicle>> Vehicle_GetUpdatedSinceAsync(DateTime since);
    Task<Company?> Company_GetAsync();
    Task<List<ProductHandlingUnitTypeMapping>> ProductHandlingUnitTypeMapping_GetAllAsync(ProductHandlingUnitTypeMapping? filter, string[] includes, bool includeDeleted);
    Task<List<PackSpec>> PackSpec_GetAllAsync(string[] includes, bool includeDeleted);
    Task<List<PackSpecLevel>> PackSpecLevel_GetAllAsync(string[] includes, bool includeDeleted);
    Task<List<PackSpecMaterial>> PackSpecMaterial_GetAllAsync();
    Task<List<PackSpecProduct>> PackSpecProduct_GetAllAsync();
    Task<List<Terminal>> Terminal_GetAllAsync();
    Task Terminal_UpdateAsync(Terminal terminal);
    Task<List<TerminalTemplate>> TerminalTemplate_GetAllAsync();
    Task<List<TerminalTemplateScreen>> TerminalTemplateScreen_GetAllAsync();
    Task HandlingUnit_SyncManyAsync(List<HandlingUnit> handlingUnits);
    Task<DateTime?> HandlingUnit_GetLastUpdatedAtAsync(HandlingUnitFilter filter);
    Task<List<HandlingUnit>> HandlingUnit_GetAllAsync(HandlingUnitFilter filter);
    Task<List<HandlingUnit>> HandlingUnit_GetUpdatedSinceAsync(DateTime since, HandlingUnitFilter filter);
    Task Lot_SyncManyAsync(List<Lot> lots);
    Task<DateTime?> Lot_GetLastUpdatedAtAsync(LotFilter filter);
    Task<List<Lot>> Lot_GetAllAsync(LotFilter filter);
    Task<List<Lot>> Lot_GetUpdatedSinceAsync(DateTime since, LotFilter filter);
    Task<DateTime?> Document_GetLastUpdatedAtAsync(Guid? seriesId, Guid? locationId = null);
    Task<List<Document>> Document_SyncManyAsync(List<Document> documents);
    Task<List<Document>> Document_GetAllAsync(Guid? seriesId, string[] includes);
    Task<List<Document>> Document_GetUpdatedSinceAsync(DateTime since, Guid? seriesId, string[] includes);
    Task<List<ReportFile>> ReportFile_GetAllAsync(bool includeDeleted);
    Task<List<ReportFile>> ReportFile_GetUpdatedSinceAsync(DateTime since, bool includeDeleted);
}
