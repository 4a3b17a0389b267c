/*
 * Keeps the terminal's local database in step with the server through the API hub. Reference data
 * is only pulled, and each repository's newest local timestamp chooses between a full fetch
 * (nothing stored yet) and a fetch of rows changed since then. Handling units, lots and documents
 * go both ways: this terminal's series is pushed first, then every locally known series is pulled.
 * SyncAll runs the pulls in awaited waves, reads the terminal id from settings, and stores the
 * terminal and its series in fields that the later handling unit, lot and document steps read. The
 * Connected handler reuses only the document step, and only after one SyncAll has completed.
 */
using Microsoft.Extensions.Logging;
using Reporting.Interfaces;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace BarnEntry.Managers;

public class DBSyncManager
{
	private readonly IApiClient _apiClient;
	private readonly SessionManager _sessionManager;
	private readonly ICompanyRepository _companyRepository;
	private readonly ICustomerRepository _customerRepository;
	private readonly IDocumentRepository _documentRepository;
	private readonly IDocumentTypeRepository _documentTypeRepository;
	private readonly IDriverRepository _driverRepository;
	private readonly IEggGradeRepository _eggGradeRepository;
	private readonly IEggProductionSystemRepository _eggProductionSystemRepository;
	private readonly IEggSizeRepository _eggSizeRepository;
	private readonly IEmployeeRepository _employeeRepository;
	private readonly ILocationRepository _locationRepository;
	private readonly ILocationTypeRepository _locationTypeRepository;
	private readonly ILogger<DBSyncManager> _logger;
	private readonly ILotRepository _lotRepository;
	private readonly ILotTypeRepository _lotTypeRepository;
	private readonly IHandlingUnitRepository _handlingUnitRepository;
	private readonly IHandlingUnitTypeRepository _handlingUnitTypeRepository;
	private readonly IPackSpecRepository _packSpecRepository;
	private readonly IPackSpecLevelRepository _packSpecLevelRepository;
	private readonly IPackSpecMaterialRepository _packSpecMaterialRepository;
	private readonly IPackSpecProductRepository _packSpecProductRepository;
	private readonly IProductRepository _productRepository;
	private readonly IProductHandlingUnitTypeMappingRepository _productHandlingUnitTypeMappingRepository;
	private readonly ISeriesRepository _seriesRepository;
	private readonly SettingsManager _settingsManager;
	private readonly ISupplierRepository _supplierRepository;
	private readonly ITerminalRepository _terminalRepository;
	private readonly ITerminalTemplateRepository _terminalTemplateRepository;
	private readonly ITerminalTemplateScreenRepository _terminalTemplateScreenRepository;
	private readonly IUOMCategoryRepository _uomCategoryRepository;
	private readonly IUOMRepository _uomRepository;
	private readonly IUserRepository _userRepository;
	private readonly IVehicleRepository _vehicleRepository;

	private readonly IDocumentService _documentService;
	private readonly IReportFileService _reportFileService;

	/// <summary>
	/// Set true only as the last step of a SyncAll that threw nothing, and never set back to false;
	/// it is the only gate on the reconnect handler.
	/// </summary>
	private bool IsInitialSyncDone = false;

	/// <summary>
	/// Filled from settings inside SyncAll just before SyncTerminals, which looks the local
	/// terminal up by this id.
	/// </summary>
	private Guid _terminalId;
	/// <summary>
	/// Loaded after SyncTerminals, so it holds the remote copy whenever SyncTerminals stored one;
	/// SyncRemoteDocuments reads its LocationId.
	/// </summary>
	private Terminal _terminal;
	/// <summary>
	/// This terminal's series, taken from _terminal in SyncAll; the push steps for handling units,
	/// lots and documents filter on it, so they are only meaningful after SyncAll has set it.
	/// </summary>
	private Guid _seriesId;

	/// <summary>
	/// Evaluated on every use, so each call goes through whatever hub the client exposes at that
	/// moment.
	/// </summary>
	private IApiHub _apiHub => _apiClient.Hub;

	public DBSyncManager(
		IApiClient apiClient,
		SessionManager sessionManager,
		ICompanyRepository companyRepository,
		ICustomerRepository customerRepository,
		IDocumentRepository documentRepository,
		IDocumentLineRepository documentLineRepository,
		IDocumentTypeRepository documentTypeRepository,
		IEggGradeRepository eggGradeRepository,
		IEggProductionSystemRepository eggProductionSystemRepository,
		IEggSizeRepository eggSizeRepository,
		IEmployeeRepository employeeRepository,
		ILocationRepository locationRepository,
		ILocationTypeRepository locationTypeRepository,
		ILogger<DBSyncManager> logger,
		ILotRepository lotRepository,
		ILotTypeRepository lotTypeRepository,
		IHandlingUnitRepository handlingUnitRepository,
		IHandlingUnitTypeRepository handlingUnitTypeRepository,
		IProductHandlingUnitTypeMappingRepository productHandlingUnitTypeMappingRepository,
		IDriverRepository driverRepository,
		IPackSpecRepository packSpecRepository,
		IPackSpecLevelRepository packSpecLevelRepository,
		IPackSpecMaterialRepository packSpecMaterialRepository,
		IPackSpecProductRepository packSpecProductRepository,
		IProductRepository productRepository,
		ISeriesRepository seriesRepository,
		SettingsManager settingsManager,
		ISupplierRepository supplierRepository,
		ITerminalRepository terminalRepository,
		ITerminalTemplateRepository terminalTemplateRepository,
		ITerminalTemplateScreenRepository terminalTemplateScreenRepository,
		IUOMCategoryRepository uomCategoryRepository,
		IUOMRepository uomRepository,
		IUserRepository userRepository,
		IVehicleRepository vehicleRepository,
		IDocumentService documentService,
		IReportFileService reportFileService)
	{
		// The constructor only stores dependencies and subscribes to reconnects; no sync runs
		// until SyncAll is called.
		_apiClient = apiClient;
		_sessionManager = sessionManager;
		_companyRepository = companyRepository;
		_customerRepository = customerRepository;
		_documentRepository = documentRepository;
		_documentTypeRepository = documentTypeRepository;
		_driverRepository = driverRepository;
		_eggGradeRepository = eggGradeRepository;
		_eggProductionSystemRepository = eggProductionSystemRepository;
		_eggSizeRepository = eggSizeRepository;
		_employeeRepository = employeeRepository;
		_handlingUnitRepository = handlingUnitRepository;
		_locationRepository = locationRepository;
		_locationTypeRepository = locationTypeRepository;
		_logger = logger;
		_lotRepository = lotRepository;
		_lotTypeRepository = lotTypeRepository;
		_productHandlingUnitTypeMappingRepository = productHandlingUnitTypeMappingRepository;
		_handlingUnitTypeRepository = handlingUnitTypeRepository;
		_packSpecRepository = packSpecRepository;
		_packSpecLevelRepository = packSpecLevelRepository;
		_packSpecMaterialRepository = packSpecMaterialRepository;
		_packSpecProductRepository = packSpecProductRepository;
		_productRepository = productRepository;
		_seriesRepository = seriesRepository;
		_settingsManager = settingsManager;
		_supplierRepository = supplierRepository;
		_terminalRepository = terminalRepository;
		_terminalTemplateRepository = terminalTemplateRepository;
		_terminalTemplateScreenRepository = terminalTemplateScreenRepository;
		_uomCategoryRepository = uomCategoryRepository;
		_uomRepository = uomRepository;
		_userRepository = userRepository;
		_vehicleRepository = vehicleRepository;
		_documentService = documentService;
		_reportFileService = reportFileService;

		// Reconnect resyncs only documents, and only after a full initial sync, because document
		// sync needs _seriesId and _terminal. This is an async void handler: nothing awaits it, so
		// an exception from SyncDocuments is logged here instead of ending the process.
		_apiClient.Connected += async () =>
		{
			if (IsInitialSyncDone)
			{
				try
				{
					await SyncDocuments();
				}
				catch (Exception e)
				{
					_logger.LogError(e, "Document resync after reconnect failed");
				}
			}
		};
	}

	public async Task SyncAll()
	{
		// Each Task.WhenAll wave finishes before the next starts, while the tasks inside one wave
		// run concurrently and so must not need each other's rows. A sync whose rows refer to
		// another type's rows belongs in a later wave than that type. If any task in a wave
		// throws, the await rethrows, no later wave runs and IsInitialSyncDone stays false.
		await Task.WhenAll(
			SyncReportFiles(),
			SyncUsers()
		);

		await Task.WhenAll(
			SyncCompany(),
			SyncCustomers(),
			SyncEggGrades(),
			SyncEggProductionSystems(),
			SyncEggSizes(),
			SyncEmployees(),
			SyncHandlingUnitTypes(),
			SyncLocationTypes(),
			SyncLotTypes(),
			SyncSeries(),
			SyncSuppliers(),
			SyncTerminalTemplates(),
			SyncUOMCategories(),
			SyncVehicles()
		);

		await Task.WhenAll(
			SyncDrivers(),
			SyncLocations(),
			SyncPackSpecs(),
			SyncTerminalTemplateScreens(),
			SyncUOMs()
		);

		await Task.WhenAll(
			SyncPackSpecLevels(),
			SyncProducts()
		);

		await Task.WhenAll(
			SyncPackSpecMaterials(),
			SyncPackSpecProducts(),
			SyncProductHandlingUnitTypeMappings()
		);

		// Settings are read only after the reference waves; Guid.Parse throws on a TerminalId that
		// isn't a valid Guid, which stops SyncAll here.
		var settings = _settingsManager.LoadSettings();
		_terminalId = Guid.Parse(settings.TerminalId);

		await Task.WhenAll(
			SyncTerminals()
		);

		// Read again after SyncTerminals so the field reflects the remote version if that one was
		// newer and got stored.
		_terminal = await _terminalRepository.FindByIdAsync(_terminalId);

		// Nullable.Value throws when the terminal has no series, so SyncAll stops before handling
		// units, lots and documents, all of which filter on _seriesId.
		_seriesId = _terminal.SeriesId!.Value;
		await Task.WhenAll(
			SyncHandlingUnits(),
			SyncLots()
		);

		// Documents run last, once handling units and lots have both been pushed and pulled.
		await Task.WhenAll(
			SyncDocuments()
		);

		IsInitialSyncDone = true;
	}

	public async Task SyncCompany()
	{
		// Always a full fetch of one company record, stored as a one-item list; the ! only
		// silences the compiler and checks nothing at run time.
		var company = await _apiHub.Company_GetAsync();
		await _companyRepository.SyncManyAsync(new() { company! });
	}

	public async Task SyncCustomers()
	{
		// The newest UpdatedAt held locally picks the fetch: null means nothing is stored yet, so
		// every customer is fetched; otherwise only customers the server reports as changed since
		// that time. Example: newest local row at 10:00, so only customers updated since 10:00
		// come back and are merged by SyncManyAsync.
		var lastUpdatedAt = await _customerRepository.GetLastUpdatedAt();

		var updatedCustomers = lastUpdatedAt == null ?
			await _apiHub.Customer_GetAllAsync() :
			await _apiHub.Customer_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _customerRepository.SyncManyAsync(updatedCustomers);
	}

	public async Task SyncEggGrades()
	{
		// Same timestamp-driven pull as SyncCustomers, for egg grades.
		var lastUpdatedAt = await _eggGradeRepository.GetLastUpdatedAt();

		var updatedEggGrades = lastUpdatedAt == null ?
			await _apiHub.EggGrade_GetAllAsync() :
			await _apiHub.EggGrade_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _eggGradeRepository.SyncManyAsync(updatedEggGrades);
	}

	public async Task SyncEggProductionSystems()
	{
		// Same timestamp-driven pull as SyncCustomers, for egg production systems.
		var lastUpdatedAt = await _eggProductionSystemRepository.GetLastUpdatedAt();

		var updatedEggProductionSystems = lastUpdatedAt == null ?
			await _apiHub.EggProductionSystem_GetAllAsync() :
			await _apiHub.EggProductionSystem_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _eggProductionSystemRepository.SyncManyAsync(updatedEggProductionSystems);
	}

	public async Task SyncEggSizes()
	{
		// Same timestamp-driven pull as SyncCustomers, for egg sizes.
		var lastUpdatedAt = await _eggSizeRepository.GetLastUpdatedAt();

		var updatedEggSizes = lastUpdatedAt == null ?
			await _apiHub.EggSize_GetAllAsync() :
			await _apiHub.EggSize_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _eggSizeRepository.SyncManyAsync(updatedEggSizes);
	}

	public async Task SyncEmployees()
	{
		// Same timestamp-driven pull as SyncCustomers, for employees.
		var lastUpdatedAt = await _employeeRepository.GetLastUpdatedAt();

		var updatedEmployees = lastUpdatedAt == null ?
			await _apiHub.Employee_GetAllAsync() :
			await _apiHub.Employee_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _employeeRepository.SyncManyAsync(updatedEmployees);
	}

	public async Task SyncHandlingUnits()
	{
		// Push runs before pull; the push filters on _seriesId, so this must not run before
		// SyncAll has assigned it.
		await SyncLocalHandlingUnits();
		await SyncRemoteHandlingUnits();
	}

	/// <summary>
	/// Pushes local handling units of this terminal's series that changed since the server's newest
	/// timestamp for the series, as SyncLocalDocuments does. When the server has none, everything in
	/// the series is sent.
	/// </summary>
	public async Task SyncLocalHandlingUnits()
	{
		var handlingUnitFilter = new HandlingUnitFilter
		{
			SeriesId = _seriesId
		};

		var lastUpdatedAt = await _apiHub.HandlingUnit_GetLastUpdatedAtAsync(handlingUnitFilter);

		// The cutoff is the server's timestamp, not the local one. Example: server newest 09:00,
		// local rows at 08:30 and 09:15, so only the 09:15 row is sent.
		var updatedItems = lastUpdatedAt == null ?
			await _handlingUnitRepository.GetAllAsync(handlingUnitFilter) :
			await _handlingUnitRepository.GetUpdatedSinceAsync(lastUpdatedAt.Value, handlingUnitFilter);

		// No hub call is made when nothing changed.
		if (updatedItems.Count > 0)
			await _apiHub.HandlingUnit_SyncManyAsync(updatedItems);
	}

	public async Task SyncRemoteHandlingUnits()
	{
		// Walks every series in the local table, not just this terminal's, so units of other
		// series are pulled as well.
		var series = await _seriesRepository.GetAllAsync();

		foreach (var seriesItem in series)
		{
			var handlingUnitFilter = new HandlingUnitFilter
			{
				SeriesId = seriesItem.Id
			};

			var remoteLastUpdatedAt = await _apiHub.HandlingUnit_GetLastUpdatedAtAsync(handlingUnitFilter);
			var localLastUpdatedAt = await _handlingUnitRepository.GetLastUpdatedAtAsync(handlingUnitFilter);
			// A null remote timestamp means the server holds no handling units for that series, so
			// the series is skipped without a fetch.
			if (remoteLastUpdatedAt != null)
			{
				// Here the local timestamp is the cutoff. Example: local newest 10:00 gives a
				// fetch of units updated since 10:00; a series with no local units gets its full
				// list.
				var updatedItems = localLastUpdatedAt == null ?
					await _apiHub.HandlingUnit_GetAllAsync(handlingUnitFilter) :
					await _apiHub.HandlingUnit_GetUpdatedSinceAsync(localLastUpdatedAt.Value, handlingUnitFilter);

				if (updatedItems.Count > 0)
					await _handlingUnitRepository.SyncManyAsync(updatedItems);
			}
		}
	}

	public async Task SyncLocationTypes()
	{
		// Same timestamp-driven pull as SyncCustomers, for location types.
		var lastUpdatedAt = await _locationTypeRepository.GetLastUpdatedAt();

		var updatedLocationTypes = lastUpdatedAt == null ?
			await _apiHub.LocationType_GetAllAsync() :
			await _apiHub.LocationType_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _locationTypeRepository.SyncManyAsync(updatedLocationTypes);
	}

	public async Task SyncLotTypes()
	{
		// Same timestamp-driven pull as SyncCustomers, for lot types.
		var lastUpdatedAt = await _lotTypeRepository.GetLastUpdatedAt();

		var updatedLotTypes = lastUpdatedAt == null ?
			await _apiHub.LotType_GetAllAsync() :
			await _apiHub.LotType_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _lotTypeRepository.SyncManyAsync(updatedLotTypes);
	}

	public async Task SyncUOMs()
	{
		// Same timestamp-driven pull as SyncCustomers, for units of measure; SyncAll runs it one
		// wave after UOM categories.
		var lastUpdatedAt = await _uomRepository.GetLastUpdatedAt();

		var updatedItems = lastUpdatedAt == null ?
			await _apiHub.UOM_GetAllAsync() :
			await _apiHub.UOM_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _uomRepository.SyncManyAsync(updatedItems);
	}

	public async Task SyncDrivers()
	{
		// Same timestamp-driven pull as SyncCustomers, for drivers.
		var lastUpdatedAt = await _driverRepository.GetLastUpdatedAt();

		var updatedDrivers = lastUpdatedAt == null ?
			await _apiHub.Driver_GetAllAsync() :
			await _apiHub.Driver_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _driverRepository.SyncManyAsync(updatedDrivers);
	}

	public async Task SyncLocations()
	{
		var lastUpdatedAt = await _locationRepository.GetLastUpdatedAt();

		var updatedLocations = lastUpdatedAt == null ?
			await _apiHub.Location_GetAllAsync() :
			await _apiHub.Location_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		// Top-level locations (ParentId null) are stored in a separate, earlier call than
		// sub-locations, so a parent fetched in the same batch is saved before its children. All
		// sub-locations share the second call, including one whose parent is itself a
		// sub-location.
		var parentLocations = updatedLocations.Where(l => l.ParentId == null).ToList();
		var subLocations = updatedLocations.Where(l => l.ParentId != null).ToList();

		await _locationRepository.SyncManyAsync(parentLocations);
		await _locationRepository.SyncManyAsync(subLocations);
	}

	public async Task SyncHandlingUnitTypes()
	{
		// Same timestamp-driven pull as SyncCustomers, for handling unit types.
		var lastUpdatedAt = await _handlingUnitTypeRepository.GetLastUpdatedAt();

		var handlingUnitTypes = lastUpdatedAt == null
			? await _apiHub.HandlingUnitType_GetAllAsync()
			: await _apiHub.HandlingUnitType_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _handlingUnitTypeRepository.SyncManyAsync(handlingUnitTypes);
	}

	public async Task SyncProductHandlingUnitTypeMappings()
	{
		var lastUpdatedAt = await _productHandlingUnitTypeMappingRepository.GetLastUpdatedAt();

		var mappings = lastUpdatedAt == null
			? await _apiHub.ProductHandlingUnitTypeMapping_GetAllAsync(null, Array.Empty<string>(), true)
			: await _apiHub.ProductHandlingUnitTypeMapping_GetAllAsync(null, Array.Empty<string>(), true);

		await _productHandlingUnitTypeMappingRepository.SyncManyAsync(mappings);
	}

	public async Task SyncProducts()
	{
		// Same timestamp-driven pull as SyncCustomers, for products.
		var lastUpdatedAt = await _productRepository.GetLastUpdatedAt();

		var products = lastUpdatedAt == null
			? await _apiHub.Product_GetAllAsync()
			: await _apiHub.Product_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _productRepository.SyncManyAsync(products);
	}

	public async Task SyncPackSpecs()
	{
		var lastUpdatedAt = await _packSpecRepository.GetLastUpdatedAt();

		// The remote list is handed to SyncAllAsync, not SyncManyAsync as the timestamp-driven
		// pulls use.
		var remote = lastUpdatedAt == null
			? await _apiHub.PackSpec_GetAllAsync(Array.Empty<string>(), true)
			: await _apiHub.PackSpec_GetAllAsync(Array.Empty<string>(), true);

		await _packSpecRepository.SyncAllAsync(remote);
	}

	public async Task SyncPackSpecLevels()
	{
		var lastUpdatedAt = await _packSpecLevelRepository.GetLastUpdatedAt();

		var remote = lastUpdatedAt == null
			? await _apiHub.PackSpecLevel_GetAllAsync(Array.Empty<string>(), true)
			: await _apiHub.PackSpecLevel_GetAllAsync(Array.Empty<string>(), true);

		await _packSpecLevelRepository.SyncAllAsync(remote);
	}

	public async Task SyncPackSpecMaterials()
	{
		var lastUpdatedAt = await _packSpecMaterialRepository.GetLastUpdatedAt();

		var remote = lastUpdatedAt == null
			? await _apiHub.PackSpecMaterial_GetAllAsync()
			: await _apiHub.PackSpecMaterial_GetAllAsync();

		await _packSpecMaterialRepository.SyncAllAsync(remote);
	}

	public async Task SyncPackSpecProducts()
	{
		var lastUpdatedAt = await _packSpecProductRepository.GetLastUpdatedAt();

		var remote = lastUpdatedAt == null
			? await _apiHub.PackSpecProduct_GetAllAsync()
			: await _apiHub.PackSpecProduct_GetAllAsync();

		await _packSpecProductRepository.SyncAllAsync(remote);
	}

	public async Task SyncSeries()
	{
		var lastUpdatedAt = await _seriesRepository.GetLastUpdatedAt();

		// Same timestamp-driven pull as SyncCustomers; series must be stored before SyncAll reads
		// the terminal's series and before the per-series pulls walk this table.
		var updatedSeries = lastUpdatedAt == null ?
			await _apiHub.Series_GetAllAsync() :
			await _apiHub.Series_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _seriesRepository.SyncManyAsync(updatedSeries);
	}

	public async Task SyncSuppliers()
	{
		var lastUpdatedAt = await _supplierRepository.GetLastUpdatedAt();

		// Same timestamp-driven pull as SyncCustomers, for suppliers.
		var updatedSuppliers = lastUpdatedAt == null ?
			await _apiHub.Supplier_GetAllAsync() :
			await _apiHub.Supplier_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _supplierRepository.SyncManyAsync(updatedSuppliers);
	}

	public async Task SyncTerminals()
	{
		// Needs _terminalId from SyncAll. First throws when the server list has no terminal with
		// this id.
		var currentTerminal = await _terminalRepository.FindByIdAsync(_terminalId); // Retrieve local terminal
		var terminals = await _apiHub.Terminal_GetAllAsync();
		var remoteTerminal = terminals.First(t => t.Id == currentTerminal.Id); // Retrieve External terminal

		// Extract all other terminals, excluding the current one
		var otherTerminals = terminals.Where(t => t.Id != currentTerminal.Id).ToList();

		// Create a mapping of references to resolve post-insertion
		var referenceMap = otherTerminals.ToDictionary(
			t => t.Id!.Value,
			t => new { t.LabelPrinterTerminalId, t.DocumentPrinterTerminalId });

		// Insert all other terminals with references set to null
		foreach (var t in otherTerminals)
		{
			// Another terminal in the same list may be named as a printer terminal, so references
			// are cleared until every terminal has been stored once.
			t.LabelPrinterTerminalId = null;
			t.DocumentPrinterTerminalId = null;
		}

		await _terminalRepository.SyncManyAsync(otherTerminals);

		// Resolve references and make another sync call
		foreach (var t in otherTerminals)
		{
			var references = referenceMap[t.Id!.Value];
			t.LabelPrinterTerminalId = references.LabelPrinterTerminalId;
			t.DocumentPrinterTerminalId = references.DocumentPrinterTerminalId;
		}
		await _terminalRepository.SyncManyAsync(otherTerminals);

		// Handling updating only if newer, and saving if external is newer
		if (currentTerminal.UpdatedAt > remoteTerminal.UpdatedAt)
			await _apiHub.Terminal_UpdateAsync(currentTerminal);

		else if (currentTerminal.UpdatedAt < remoteTerminal.UpdatedAt)
			await _terminalRepository.SyncAsync(remoteTerminal);

		await _terminalRepository.SyncManyAsync(otherTerminals);
	}

	public async Task SyncTerminalTemplates()
	{
		var lastUpdatedAt = await _terminalTemplateRepository.GetLastUpdatedAt();

		// Always fetches and hands over the full template list, whatever the local timestamp.
		var remote = await _apiHub.TerminalTemplate_GetAllAsync();
		await _terminalTemplateRepository.SyncAllAsync(remote);
	}

	public async Task SyncTerminalTemplateScreens()
	{
		// No timestamp is read at all; the full list of screens is fetched on every run.
		var remote = await _apiHub.TerminalTemplateScreen_GetAllAsync();
		await _terminalTemplateScreenRepository.SyncAllAsync(remote);
	}

	public async Task SyncUsers()
	{
		var lastUpdatedAt = await _userRepository.GetLastUpdatedAt();

		// Same timestamp-driven pull as SyncCustomers; users are synced in the first wave
		// alongside report files.
		var updatedUsers = lastUpdatedAt == null
			? await _apiHub.User_GetAllAsync()
			: await _apiHub.User_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _userRepository.SyncManyAsync(updatedUsers);
	}

	public async Task SyncUOMCategories()
	{
		var lastUpdatedAt = await _uomCategoryRepository.GetLastUpdatedAt();

		// Same timestamp-driven pull as SyncCustomers; categories are in an earlier wave than
		// UOMs.
		var updatedCategories = lastUpdatedAt == null
			? await _apiHub.UOMCategory_GetAllAsync()
			: await _apiHub.UOMCategory_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _uomCategoryRepository.SyncManyAsync(updatedCategories);
	}

	public async Task SyncVehicles()
	{
		var lastUpdatedAt = await _vehicleRepository.GetLastUpdatedAt();

		// Same timestamp-driven pull as SyncCustomers, for vehicles.
		var updatedVehicles = lastUpdatedAt == null
			? await _apiHub.Vehicle_GetAllAsync()
			: await _apiHub.Vehicle_GetUpdatedSinceAsync(lastUpdatedAt.Value);

		await _vehicleRepository.SyncManyAsync(updatedVehicles);
	}

	public async Task SyncLots()
	{
		// Same push-then-pull order as SyncHandlingUnits, and the push likewise needs _seriesId.
		await SyncLocalLots();
		await SyncRemoteLots();
	}

	public async Task SyncLocalLots()
	{
		var lotFilter = new LotFilter
		{
			SeriesId = _seriesId
		};
		var lastUpdatedAt = await _apiHub.Lot_GetLastUpdatedAtAsync(lotFilter);

		// As with handling units, the server's newest lot timestamp for this series is the cutoff;
		// a null one sends every local lot in the series.
		var updatedItems = lastUpdatedAt == null ?
			await _lotRepository.GetAllAsync(lotFilter) :
			await _lotRepository.GetUpdatedSinceAsync(lastUpdatedAt.Value, lotFilter);

		if (updatedItems.Count > 0)
			await _apiHub.Lot_SyncManyAsync(updatedItems);
	}

	public async Task SyncRemoteLots()
	{
		// Walks every locally stored series; a series the server has no lots for is skipped,
		// otherwise the local timestamp picks a full or incremental fetch.
		var series = await _seriesRepository.GetAllAsync();

		foreach (var seriesItem in series)
		{
			var lotFilter = new LotFilter
			{
				SeriesId = seriesItem.Id
			};

			var remoteLastUpdatedAt = await _apiHub.Lot_GetLastUpdatedAtAsync(lotFilter);
			var localLastUpdatedAt = await _lotRepository.GetLastUpdatedAtAsync(lotFilter);

			if (remoteLastUpdatedAt != null)
			{
				var updatedItems = localLastUpdatedAt == null ?
					await _apiHub.Lot_GetAllAsync(lotFilter) :
					await _apiHub.Lot_GetUpdatedSinceAsync(localLastUpdatedAt.Value, lotFilter);

				if (updatedItems.Count > 0)
					await _lotRepository.SyncManyAsync(updatedItems);
			}
		}
	}

	public async Task SyncDocuments()
	{
		// Called by SyncAll and by the reconnect handler; both steps need _seriesId and _terminal,
		// which only SyncAll sets.
		await SyncLocalDocuments();
		await SyncRemoteDocuments();
	}

	public async Task SyncLocalDocuments()
	{
		var remoteLastUpdatedAt = await _apiHub.Document_GetLastUpdatedAtAsync(_seriesId);
		var localLastUpdatedAt = await _documentRepository.GetLastUpdatedAtAsync(_seriesId);

		// The includes make each document carry its lines, their allocations and its packaging
		// material allocations.
		string[] includes = ["DocumentLines", "DocumentLines.DocumentLineAllocations", "PackagingMaterialAllocations"];
		// The server's newest timestamp for this series is the cutoff. Example: server newest
		// 12:00, so only local documents in the series updated since 12:00 are pushed; with none
		// on the server, the whole series is.
		var updatedDocuments = remoteLastUpdatedAt == null
			? await _documentRepository.GetAllAsync(_seriesId, includes)
			: await _documentRepository.GetUpdatedSinceAsync(remoteLastUpdatedAt.Value, _seriesId, includes);

		if (updatedDocuments.Count > 0)
			await _apiHub.Document_SyncManyAsync(updatedDocuments);

		// Then every local document whose type has code "GT" is pushed as well, whatever its
		// series or timestamp. First throws if no document type has that code.
		var deliveryNoteDocumentType = (await _documentTypeRepository.GetAllAsync()).First(dt => dt.Code == "GT");
		var localDeliveryNotes = await _documentRepository.GetAllOfType(deliveryNoteDocumentType.Id!.Value, includes);

		if (localDeliveryNotes.Count > 0)
			await _apiHub.Document_SyncManyAsync(localDeliveryNotes);
	}

	public async Task SyncRemoteDocuments()
	{
		string[] includes = ["DocumentLines", "DocumentLines.DocumentLineAllocations", "PackagingMaterialAllocations"];

		// The building is the parent of the terminal's location, or that location itself when it
		// has no parent. Example: location L with parent B gives stocked children of B; L with no
		// parent gives stocked children of L.
		var terminalLocation = await _locationRepository.FindByIdAsync(_terminal.LocationId!.Value);
		var terminalBuildingId = terminalLocation.ParentId ?? terminalLocation.Id!.Value;
		var series = await _seriesRepository.GetAllAsync();
		var warehouses = await _locationRepository.GetAllAsync(new LocationFilter { HasStock = true, ParentId = terminalBuildingId });

		// Runs once per series and warehouse pair. Example: 3 series and 2 warehouses give 6
		// remote timestamp checks, each followed by a local check and a fetch when the server has
		// documents.
		foreach (var seriesItem in series)
		{
			foreach (var warehouse in warehouses)
			{
				// The warehouse id limits the timestamp checks and the fetch calls, so only the
				// series' documents that move stock from or to this warehouse are pulled.
				if (await _apiHub.Document_GetLastUpdatedAtAsync(seriesItem.Id, warehouse.Id) != null)
				{
					var localLastUpdatedAt = await _documentRepository.GetLastUpdatedAtAsync(seriesItem.Id, warehouse.Id);

					// The local timestamp for the same series and warehouse is the cutoff; with
					// none stored, every document for that pair is fetched.
					var updatedDocuments = localLastUpdatedAt == null
						? await _apiHub.Document_GetAllAsync(seriesItem.Id, includes, warehouse.Id)
						: await _apiHub.Document_GetUpdatedSinceAsync(localLastUpdatedAt.Value, seriesItem.Id, includes, warehouse.Id);

					if (updatedDocuments.Count > 0)
						await _documentRepository.SyncManyAsync(updatedDocuments);
				}
			}
		}
	}

	public async Task<List<Document>> SyncDocumentWithRelated(Guid documentId)
	{
		string[] includes = ["DocumentLines", "DocumentLines.DocumentLineAllocations", "PackagingMaterialAllocations"];
		// The document service returns the document together with its related documents, all with
		// the same includes.
		var documents = await _documentService.GetDocumentWithRelatedList(documentId, includes);

		// Origin and destination ids are both collected, nulls dropped and duplicates removed, so
		// a unit moved out of one line and into another is sent once.
		var handlingUnitIds = documents
			.SelectMany(d => d.DocumentLines)
			.SelectMany(dl => dl.DocumentLineAllocations)
			.SelectMany(dla => new[] { dla.DestinationHandlingUnitId, dla.OriginHandlingUnitId })
			.Where(id => id.HasValue)
			.Select(id => id!.Value)
			.Distinct()
			.ToList();

		var handlingUnits = await _handlingUnitRepository.GetByIdsAsync(handlingUnitIds);

		// Handling units and then lots referenced by the allocations are pushed before the
		// documents; an empty list skips the call.
		if (handlingUnits.Count > 0)
		{
			await _apiHub.HandlingUnit_SyncManyAsync(handlingUnits);
		}

		// Same collection as for handling units, using each allocation's LotId.
		var lotIds = documents
			.SelectMany(d => d.DocumentLines)
			.SelectMany(dl => dl.DocumentLineAllocations)
			.Select(dla => dla.LotId)
			.Where(id => id.HasValue)
			.Select(id => id!.Value)
			.Distinct()
			.ToList();

		var lots = await _lotRepository.GetByIdsAsync(lotIds);

		if (lots.Count > 0)
		{
			await _apiHub.Lot_SyncManyAsync(lots);
		}

		// The server's returned list is passed back; TrySyncDocument counts a non-empty result as
		// success.
		return await _apiHub.Document_SyncManyAsync(documents);
	}

	public async Task<List<Document>> SyncDocument(Guid documentId)
	{
		// Sends one document with its lines and their allocations only: no packaging material
		// allocations, related documents, handling units or lots. The ! checks nothing, so a
		// missing document is still wrapped in the list.
		string[] includes = ["DocumentLines", "DocumentLines.DocumentLineAllocations"];

		var doc = await _documentRepository.FindByIdAsync(documentId, includes);
		return await _apiHub.Document_SyncManyAsync(new() { doc! });
	}

	public async Task<bool> TrySyncDocument(Guid documentId)
	{
		// Returns false without any call while disconnected.
		if (!_apiClient.IsConnected)
			return false;

		// Any exception from the push is swallowed and reported as false, so callers can't tell a
		// failed call from a disconnected client.
		try
		{
			var synced = await SyncDocumentWithRelated(documentId);
			return synced.Count >= 1;
		}
		catch
		{
			return false;
		}
	}

	public async Task SyncReportFiles()
	{
		// Same timestamp-driven pull as SyncCustomers, with the timestamp read and the results
		// stored through the report file service rather than a repository.
		var lastUpdatedAt = await _reportFileService.GetLastUpdatedAt();

		var reportFiles = lastUpdatedAt == null
			? await _apiHub.ReportFile_GetAllAsync(true)
			: await _apiHub.ReportFile_GetUpdatedSinceAsync(lastUpdatedAt.Value, true);

		await _reportFileService.SyncManyAsync(reportFiles);
	}
}
