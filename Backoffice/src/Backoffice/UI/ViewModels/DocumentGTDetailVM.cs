/*
 * Backs the detail screen for one GT document: it loads reference data, then either loads a stored
 * document or prepares a new one, and exposes the lines, pallets and lookup lists for binding.
 * Startup runs RefreshData before LoadDocumentAsync or PrepareNewDocument, because both match
 * statuses, series, drivers, vehicles and locations by id against the lists it fills. Each path
 * that replaces DocumentModel subscribes DocumentModel_PropertyChanged only after setting its
 * lookups, so HasChanges reflects user edits and an origin change rebuilds the destination list.
 * On success, Save, Delete and navigation reload through LoadDocumentAsync so the screen shows the
 * stored state.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using Backoffice.UI.Views;
using CloneExtensions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Models;
using Shared.Client.Wpf.Helper;
using Shared.Common.Validators;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DI.Infrastructure;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;


namespace Backoffice.UI.ViewModels;

public partial class DocumentGTDetailVM : ObservableObject
{
    #region Private Properties
    /// <summary>
    /// The constructor subscribes here to product update events so that products shown on the lines
    /// can be reloaded.
    /// </summary>
    private readonly IEntityEventStore _entityEventStore;
    private readonly SessionManager _sessionManager;

    private readonly IDocumentService _documentService;
    private readonly IDocumentStatusService _documentStatusService;
    private readonly IDocumentTypeService _documentTypeService;
    private readonly IDocumentTypeDocumentStatusMappingService _documentTypeDocumentStatusMappingService;
    private readonly IDriverService _driverService;
    private readonly IHandlingUnitService _handlingUnitService;
    private readonly IHandlingUnitTypeService _handlingUnitTypeService;
    private readonly ILocationService _locationService;
    private readonly ILotTypeService _lotTypeService;
    private readonly IMessageDialogManager _messageDialogManager;
    private readonly IProductService _productService;
    private readonly IProductTypeService _productTypeService;
    private readonly ISeriesService _seriesService;
    private readonly ITerminalService _terminalService;
    private readonly IUOMService _uomService;
    private readonly IVehicleService _vehicleService;

    /// <summary>
    /// Reference records resolved by RefreshData and RefreshTerminal; later code dereferences
    /// several with the null-forgiving operator, so it depends on initialization having completed.
    /// </summary>
    private DocumentType? _gtDocumentType;
    private HandlingUnitType? _palletHandlingUnitType;
    private LotType? _hatcheryLotType;
    private ProductType? _raweggProductType;
    private Terminal? _terminal;
    private Location? _terminalBuilding;
    private Series? _terminalSeries;

    /// <summary>
    /// Applied by Validate before any save; a failing result blocks the save and its Reason is
    /// shown to the user.
    /// </summary>
    private readonly DocumentValidator _documentValidator = new();

    private List<LotType> _lotTypes = [];
    /// <summary>
    /// Holds mappings for every document type; lookups filter by the GT type id, using IsInitial to
    /// seed new documents and IsFinal to set IsClosed.
    /// </summary>
    private List<DocumentTypeDocumentStatusMapping> _documentTypeDocumentStatusMappings = [];



    #endregion Private Properties
    /// <summary>
    /// Replacing the whole model (load, new, duplicate) re-raises IsEditMode and DocumentTitle and
    /// re-queries Duplicate and Delete; edits inside the model reach this class only through
    /// DocumentModel_PropertyChanged.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsEditMode))]
    [NotifyPropertyChangedFor(nameof(DocumentTitle))]
    [NotifyCanExecuteChangedFor(nameof(DuplicateCommand))]
    [NotifyCanExecuteChangedFor(nameof(DeleteCommand))]
    private DocumentModel documentModel = new();

    public bool IsEditMode => DocumentModel.Id != null;

    /// <summary>
    /// Pallets used by the lines: those loaded as destinations of stored allocations, plus unsaved
    /// ones with no Id created by PackLines or the line dialog.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<HandlingUnit> handlingUnits = [];

    /// <summary>
    /// Only statuses the GT mappings mark as selectable, in SortOrder; LoadDocumentAsync may append
    /// a document's current status when it is not among them.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<DocumentStatus> documentStatuses = [];

    [ObservableProperty]
    public ObservableCollection<Driver> drivers = [];

    [ObservableProperty]
    public ObservableCollection<Vehicle> vehicles = [];

    [ObservableProperty]
    public ObservableCollection<Location> originLocations = [];

    [ObservableProperty]
    public ObservableCollection<Location> destinationLocations = [];

    [ObservableProperty]
    public List<UOM> uoms = [];

    [ObservableProperty]
    public List<Series> series = [];

    /// <summary>
    /// The line focused in the grid; changing it re-queries RemoveLine and PackLines.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RemoveLineCommand))]
    [NotifyCanExecuteChangedFor(nameof(PackLinesCommand))]
    public DocumentLineModel? selectedLine;

    /// <summary>
    /// True when the loaded document's status is final for GT; it is passed on to the line dialog.
    /// </summary>
    [ObservableProperty] private bool isClosed;
    /// <summary>
    /// Set by DocumentModel_PropertyChanged on any change to the current model.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private bool hasChanges;
    private ObservableCollection<Document> SourceDocuments = [];
    /// <summary>
    /// Raised when the screen should close: from Cancel, or after an initialization error.
    /// </summary>
    public event System.Action? RequestClose;
    public Window Window
    {
        get;
        set;
    }
    /// <summary>
    /// True only while no line has a positive Quantity; because it is computed, LoadProduct and
    /// RemoveLine raise its change notice by hand.
    /// </summary>
    public bool CanChangePavillion => !DocumentModel.DocumentLines.Any(dl => dl.Quantity > 0);
    /// <summary>
    /// A saved document shows the GT type description followed by its barcode, while a new one
    /// shows 'Criar' followed by the description.
    /// </summary>
    public string DocumentTitle => DocumentModel.Id.HasValue ? $"{_gtDocumentType?.Description} {DocumentModel.Barcode}" : $"Criar {_gtDocumentType?.Description}";

    /// <summary>
    /// Services come from the service locator, and initialization starts without being awaited, so
    /// the constructor returns at once and failures surface through the dialog in InitializeAsync.
    /// </summary>
    public DocumentGTDetailVM(Guid? documentId = null)
    {
        _entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
        _sessionManager = ServiceLocator.GetRequiredService<SessionManager>();
        _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
        _documentStatusService = ServiceLocator.GetRequiredService<IDocumentStatusService>();
        _documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
        _documentTypeDocumentStatusMappingService = ServiceLocator.GetRequiredService<IDocumentTypeDocumentStatusMappingService>();
        _driverService = ServiceLocator.GetRequiredService<IDriverService>();
        _handlingUnitService = ServiceLocator.GetRequiredService<IHandlingUnitService>();
        _handlingUnitTypeService = ServiceLocator.GetRequiredService<IHandlingUnitTypeService>();
        _locationService = ServiceLocator.GetRequiredService<ILocationService>();
        _lotTypeService = ServiceLocator.GetRequiredService<ILotTypeService>();
        _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
        _productService = ServiceLocator.GetRequiredService<IProductService>();
        _productTypeService = ServiceLocator.GetRequiredService<IProductTypeService>();
        _seriesService = ServiceLocator.GetRequiredService<ISeriesService>();
        _terminalService = ServiceLocator.GetRequiredService<ITerminalService>();
        _uomService = ServiceLocator.GetRequiredService<IUOMService>();
        _vehicleService = ServiceLocator.GetRequiredService<IVehicleService>();


        // Any product update reloads the products on the current lines, so their units and types
        // stay current.
        _entityEventStore.RegisterHandler<EntityUpdatedEvent<Product>>((evt) =>
        {
            _ = RefreshLines();
        });


        _ = InitializeAsync(documentId);
    }
    /// <summary>
    /// Any exception during loading, including a missing document or a code that a First lookup
    /// cannot find, is shown as 'Erro interno' and then closes the screen.
    /// </summary>
    private async Task InitializeAsync(Guid? documentId)
    {
        try
        {
            await RefreshData();

            if (documentId.HasValue)
                await LoadDocumentAsync(documentId.Value);
            else
                PrepareNewDocument();

        }
        catch (Exception ex)
        {
            _ = _messageDialogManager.Show(ex.Message, "Erro interno", MessageDialogButton.Ok, MessageDialogIcon.None);
            RequestClose?.Invoke();
        }
    }
    #region Refresh
    /// <summary>
    /// Order matters: the GT type must be known before RefreshDocumentStatuses queries by its id,
    /// and the terminal is resolved before the lookup lists; each First call throws when its code
    /// is absent, which aborts startup.
    /// </summary>
    protected async Task RefreshData()
    {
        // Preadão os dados necessários

        // Document Type
        _gtDocumentType = (await _documentTypeService.GetAllAsync()).First(t => t.Code == "GT");

        // Document Type - Document Status 
        _documentTypeDocumentStatusMappings = await _documentTypeDocumentStatusMappingService.GetAllAsync();

        // Handling Unit Type

        _palletHandlingUnitType = (await _handlingUnitTypeService.GetAllAsync()).First(hut => hut.Code == HandlingUnitType.Pallet);

        // Lot Type
        _lotTypes = await _lotTypeService.GetAllAsync();
        _hatcheryLotType = _lotTypes.First(lt => lt.Code == "hatchery");

        // Product Type
        _raweggProductType = (await _productTypeService.GetAllAsync()).First(pt => pt.Code == "rawegg");

        await RefreshDocumentStatuses();
        await RefreshTerminal();
        // The lookup lists are independent and load together; destinations depend on the current
        // origin, so LoadDocumentAsync and later origin changes rebuild that list again.
        await Task.WhenAll(
            RefreshSeries(),
            RefreshDrivers(),
            RefreshVehicles(),
            RefreshUOMs(),
            RefreshDestinationLocations(),
            RefreshOriginLocations());

    }
    protected async Task RefreshDocumentStatuses()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            // _gtDocumentType is set earlier in RefreshData; calling this before that throws.
            var mappings = await _documentTypeDocumentStatusMappingService.GetByDocumentTypeIdAsync(_gtDocumentType.Id!.Value, ["DocumentStatus"]);

            // Sorted before filtering, and mappings without a loaded status or not selectable are
            // dropped; for example, sort orders 1 (selectable), 2 (not) and 3 (selectable) give
            // two statuses, in order 1 then 3.
            var sortedStatuses = mappings.OrderBy(dsm => dsm.SortOrder)
                .Where(dsm => dsm.DocumentStatus != null && dsm.CanBeSelected)
                .Select(dsm => dsm.DocumentStatus)
                .ToList();

            // Cleared and refilled in place, so bound controls keep the same collection instance.
            DocumentStatuses.Clear();
            foreach (var status in sortedStatuses)
                DocumentStatuses.Add(status);

        });
    }
    protected async Task RefreshTerminal()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            // Needs a terminal id in the session; the terminal supplies the default series for new
            // documents and its location.
            _terminal = await _terminalService.FindByIdAsync(_sessionManager.TerminalId!.Value);

            _terminalSeries = await _seriesService.FindByIdAsync(_terminal.SeriesId!.Value);

            _terminalBuilding = await _locationService.FindByIdAsync(_terminal.LocationId!.Value);
            // Goes only one level up: a location with a parent is replaced by that parent, and a
            // top-level location is kept as it is.
            if (_terminalBuilding.ParentId.HasValue)
                _terminalBuilding = await _locationService.FindByIdAsync(_terminalBuilding.ParentId.Value);
        });
    }
    protected async Task RefreshLines()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            // Iterates a snapshot because each await yields and the lines collection may change
            // meanwhile; lines with no product are skipped.
            foreach (var line in DocumentModel.DocumentLines.ToList())
                if (line.Product is not null)
                    line.Product = await _productService.FindByIdAsync(line.Product.Id!.Value, ["EggProductionSystem", "UOM", "ProductType", "StockTrackingType"]);

        });
    }
    protected async Task RefreshSeries()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            // Fetched before touching the list, so the selection is cleared only while the swap
            // runs.
            var series = await _seriesService.GetAllAsync();

            // Update collections on UI thread
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // Pre-fetch data before clearing collections
                var selectedSeriesId = DocumentModel.Series?.Id;

                // Clear the current selection before updating the collection
                DocumentModel.Series = null;

                // Restoring by id binds the selection to the instance in the new list; if that id
                // is gone, the series stays null.
                Series.Clear();
                foreach (var s in series)
                    Series.Add(s);


                //Restore the selection after updating the collection
                if (selectedSeriesId.HasValue)
                    DocumentModel.Series = Series.FirstOrDefault(s => s.Id == selectedSeriesId);


            });
        });
    }
    protected async Task RefreshUOMs()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            var uoms = await _uomService.GetAllAsync();

            Uoms.Clear();
            Uoms.AddRange(uoms);

        });


    }
    protected async Task RefreshDrivers()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
         {
             var drivers = await _driverService.GetAllAsync();

             // Pre-fetch data before clearing collections
             var selectedDriverId = DocumentModel.Driver?.Id;

             // Clear the current selection before updating the collection
             DocumentModel.Driver = null;

             // Uses the same id-based restore as series, so a driver that is no longer returned
             // leaves the selection null.
             Drivers.Clear();
             foreach (var s in drivers)
                 Drivers.Add(s);


             //Restore the selection after updating the collection
             if (selectedDriverId.HasValue)
                 DocumentModel.Driver = Drivers.FirstOrDefault(s => s.Id == selectedDriverId);



         });
    }
    protected async Task RefreshVehicles()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
       {
           var vehicles = await _vehicleService.GetAllAsync();

           // Pre-fetch data before clearing collections
           var selectedVehicleId = DocumentModel.Vehicle?.Id;

           // Clear the current selection before updating the collection
           DocumentModel.Vehicle = null;

           // Vehicles follow the same clear, refill and restore-by-id sequence.
           Vehicles.Clear();
           foreach (var s in vehicles)
               Vehicles.Add(s);


           //Restore the selection after updating the collection
           if (selectedVehicleId.HasValue)
               DocumentModel.Vehicle = Vehicles.FirstOrDefault(s => s.Id == selectedVehicleId);

       });
    }
    protected async Task RefreshOriginLocations()
    {

        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            // Only locations flagged as holding stock are offered as origins.
            var locations = await _locationService.GetAllAsync(new LocationFilter { HasStock = true });


            // Pre-fetch data before clearing collections
            var selectedPavilionId = DocumentModel.OriginLocation != null ? DocumentModel.OriginLocation.Id : (Guid?)null;

            // Update collections on UI thread
            OriginLocations.Clear();
            foreach (var p in locations)
                OriginLocations.Add(p);

            // Clear the current selection before updating the collection
            DocumentModel.OriginLocation = null;


            //Restore the selection after updating the collection
            if (selectedPavilionId.HasValue)
                DocumentModel.OriginLocation = OriginLocations.FirstOrDefault(p => p.Id == selectedPavilionId);

            // When the previous origin is gone or none was chosen, the first location becomes the
            // default; assigning it rebuilds destinations once the model handler is attached.
            if (DocumentModel.OriginLocation is null && OriginLocations.Count > 0)
                DocumentModel.OriginLocation = OriginLocations.FirstOrDefault();


        });


    }
    protected async Task RefreshDestinationLocations()
    {

        await UIThreadHelper.RunOnUIThreadAsync(async () =>
          {

              // With no origin the destination list stays empty, and the current destination
              // selection is left untouched.
              DestinationLocations.Clear();

              if (DocumentModel.OriginLocation == null)
                  return;
              // Create list of destination locations

              var buildingId = DocumentModel.OriginLocation.ParentId ?? DocumentModel.OriginLocation.Id!.Value;

              // Excludes every location whose parent is the origin's building. For example, origin
              // A under building B gives buildingId B, so all of B's children, A included, are
              // removed; if A has no parent, buildingId is A and only A's children are removed
              // while A stays.
              var locations = (await _locationService.GetAllAsync(new LocationFilter { HasStock = true })).Where(l => l.ParentId != buildingId).ToList();

              // Pre-fetch data before clearing collections
              var selectedWarehouseId = DocumentModel.DestinationLocation != null ? DocumentModel.DestinationLocation.Id : (Guid?)null;

              // Clear the current selection before updating the collection
              DocumentModel.DestinationLocation = null;

              // Update collections on UI thread
              DestinationLocations.Clear();
              foreach (var p in locations)
                  DestinationLocations.Add(p);


              //Restore the selection after updating the collection
              if (selectedWarehouseId.HasValue)
                  DocumentModel.DestinationLocation = DestinationLocations.FirstOrDefault(w => w.Id == selectedWarehouseId);

              // Falls back to the first remaining destination when the previous one is not allowed
              // for this origin.
              if (DocumentModel.DestinationLocation is null && DestinationLocations.Count > 0)
                  DocumentModel.DestinationLocation = DestinationLocations.FirstOrDefault();
          });

    }
    #endregion Refresh

    private DocumentStatus GetInitialDocumentStatus()
    {
        // Finds the GT mapping flagged IsInitial and returns the matching instance from
        // DocumentStatuses so the combo shows it as selected; it throws when either lookup finds
        // nothing, including when the initial status is not selectable.
        var initialDocumentStatusMapping = _documentTypeDocumentStatusMappings.First(m => m.DocumentTypeId == _gtDocumentType?.Id && m.IsInitial);
        return DocumentStatuses.First(ds => ds.Id == initialDocumentStatusMapping.DocumentStatusId);
    }
    private void PrepareNewDocument()
    {
        // Date is today at midnight and dispatch is 15 minutes from now; series defaults to the
        // terminal's series, and driver and vehicle default to the first entries, or null when the
        // lists are empty.
        DocumentModel = new DocumentModel
        {
            Date = DateTime.Today,
            DispatchDate = DateTime.Now.AddMinutes(15),
            DocumentType = _gtDocumentType,
            DocumentStatus = GetInitialDocumentStatus(),
            Series = Series.FirstOrDefault(s => s.Id == _terminalSeries!.Id),
            Driver = Drivers.FirstOrDefault(),
            Vehicle = Vehicles.FirstOrDefault(),

        };
        // A new document starts with no pallets.
        HandlingUnits.Clear();
        IsClosed = false;
        // Subscribed after the initializer, so the defaults above do not count as user changes.
        DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
    }
    private void DuplicateDocument()
    {
        // Built from the entity form of the current model; clearing Id makes the next save create
        // a new record.
        var duplicate = DocumentModel.GetDocument();
        duplicate.Id = null;
        // Remove Document Line Allocation
        foreach (var dl in duplicate.DocumentLines ?? [])
            dl.DocumentLineAllocations = [];

        // The copy keeps its lines but none of their lot, location or pallet allocations; dates
        // and status are reset the same way as for a new document.
        DocumentModel = new DocumentModel(duplicate)
        {
            Date = DateTime.Today,
            DispatchDate = DateTime.Now.AddMinutes(15),
            DocumentStatus = GetInitialDocumentStatus(),
        };
        // HandlingUnits is not cleared, so the pallets of the source document stay listed.
        IsClosed = false;
        DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
    }
    public async Task LoadDocumentAsync(Guid documentId)
    {
        // Dotted include paths for eager loading: lines with products, UOMs and allocations (lots,
        // locations, pallets), plus packaging material allocations; members read later rely on
        // these being loaded.
        string[] includeProperties =
        [
            nameof(Document.DocumentType),
            nameof(Document.DocumentStatus),
            nameof(Document.DestinationLocation),
            nameof(Document.OriginLocation),
            $"{nameof(Document.DocumentLines)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}.{nameof(Product.ProductType)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}.{nameof(Product.StockTrackingType)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.UOM)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.DestinationHandlingUnit)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.Lot)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.OriginHandlingUnit)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.OriginLocation)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.Product)}.{nameof(Product.ProductType)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.Product)}.{nameof(Product.StockTrackingType)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.UOM)}",
            $"{nameof(Document.PackagingMaterialAllocations)}",
            $"{nameof(Document.PackagingMaterialAllocations)}.{nameof(PackagingMaterialAllocation.DestinationLocation)}",
            $"{nameof(Document.PackagingMaterialAllocations)}.{nameof(PackagingMaterialAllocation.DestinationHandlingUnit)}",
            $"{nameof(Document.PackagingMaterialAllocations)}.{nameof(PackagingMaterialAllocation.Lot)}",
            $"{nameof(Document.PackagingMaterialAllocations)}.{nameof(PackagingMaterialAllocation.OriginLocation)}",
            $"{nameof(Document.PackagingMaterialAllocations)}.{nameof(PackagingMaterialAllocation.OriginHandlingUnit)}",
            $"{nameof(Document.PackagingMaterialAllocations)}.{nameof(PackagingMaterialAllocation.Product)}.{nameof(Product.ProductType)}",
            $"{nameof(Document.PackagingMaterialAllocations)}.{nameof(PackagingMaterialAllocation.Product)}.{nameof(Product.StockTrackingType)}",
            $"{nameof(Document.PackagingMaterialAllocations)}.{nameof(PackagingMaterialAllocation.UOM)}",
        ];

        var document = await _documentService.FindByIdAsync(documentId, includeProperties);
        // Both failures throw: InitializeAsync catches them and closes the screen, and Save and
        // Delete catch them and show a warning.
        if (document is null)
        {
            throw new Exception("Documento não encontrado");
        }

        // Document Lines Cannot Be null
        if (document.DocumentLines is null)
        {
            throw new Exception("Documento sem linhas");
        }


        // The model is replaced before the handler is attached, so the reference assignments below
        // do not set HasChanges.
        DocumentModel = new DocumentModel(document);
        // Ensure Tht Document Status is present

        if (DocumentModel.DocumentStatus is not null)
        {
            // A status outside the selectable list is appended so the combo can still show it; a
            // listed one is swapped for the list instance so the selection matches by reference.
            var documentStatus = DocumentStatuses.FirstOrDefault(ds => ds.Id == DocumentModel.DocumentStatusId);
            if (documentStatus is null)
                DocumentStatuses.Add(DocumentModel.DocumentStatus);
            else
                DocumentModel.DocumentStatus = documentStatus;
        }



        // Handling Unit referernced in lines
        var handlingUnitIds = document.DocumentLines
                            .SelectMany(dl => dl.DocumentLineAllocations ?? new List<DocumentLineAllocation>())
                            .Where(dla => dla.DestinationHandlingUnitId.HasValue)
                            .Select(dla => dla.DestinationHandlingUnitId!.Value)
                            .ToList();
        // Loads only the pallets that this document's allocations use as destinations.
        var lineDestinationHandlingUnits = await _handlingUnitService.GetByIdsAsync(handlingUnitIds);
        HandlingUnits.Clear();
        foreach (var hu in lineDestinationHandlingUnits)
            HandlingUnits.Add(hu);

        // Each lookup is rebound by its stored id to the instance in its list; a missing id, such
        // as a location no longer flagged with stock, leaves the field null.
        DocumentModel.Series = Series.FirstOrDefault(s => s.Id == DocumentModel.SeriesId);
        DocumentModel.OriginLocation = OriginLocations.FirstOrDefault(p => p.Id == DocumentModel.OriginLocationId);
        DocumentModel.Driver = Drivers.FirstOrDefault(d => d.Id == DocumentModel.DriverId);
        DocumentModel.Vehicle = Vehicles.FirstOrDefault(d => d.Id == DocumentModel.VehicleId);
        // Destinations depend on the origin just set, so the list is rebuilt before the stored
        // destination is matched.
        await RefreshDestinationLocations();
        DocumentModel.DestinationLocation = DestinationLocations.FirstOrDefault(l => l.Id == DocumentModel.DestinationLocationId);



        // Throws if the GT mappings have no entry for this status.
        var documentStatusMapping = _documentTypeDocumentStatusMappings.First(m => m.DocumentTypeId == _gtDocumentType?.Id && m.DocumentStatusId == DocumentModel.DocumentStatusId);
        IsClosed = documentStatusMapping.IsFinal;

        DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
    }
    private void DocumentModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Any property change, origin included, counts as an unsaved change.
        HasChanges = true;
        // The rebuild runs without being awaited.
        if (e.PropertyName == nameof(DocumentModel.OriginLocation))
            _ = RefreshDestinationLocations();
    }

    // Lines - Handling
    public async Task<bool> OnReferenceLostFocus()
    {
        // Returns true when the line ends up with a usable product after its reference field loses
        // focus, and false when there is no selected line or no origin, the search is cancelled,
        // or the reference is unknown; an empty reference opens the product search instead of a
        // lookup.
        if (SelectedLine is null)
            return false;

        // Must select origin first
        if (DocumentModel.OriginLocation is null)
            return false;

        if (string.IsNullOrWhiteSpace(SelectedLine.ProductReference))
        {
            var searchProductDialog = new ProductSearchWindow();
            if (searchProductDialog.ShowDialog() != true || searchProductDialog.Result is null)
                return false;
            await LoadProduct(SelectedLine, searchProductDialog.Result.Id!.Value);
            return true;
        }

        // Reference unchanged so just skip
        if (SelectedLine.ProductReference == (SelectedLine.Product?.Reference ?? ""))
            return true;

        // By Here we have a source and a reference

        // Search full reference
        var product = await _productService.FindByReferenceAsync(SelectedLine.ProductReference, ["UOM"]);
        // Exact reference lookup; on a match, the product is reloaded by id with the full include
        // set.
        if (product is not null)
        {
            await LoadProduct(SelectedLine, product.Id!.Value);
            return true;
        }

        return false;

    }
    /// <summary>
    /// Replaces the line's product with a fully loaded one and empties its allocations, which
    /// belonged to the previous product; the line's own Quantity is left as it was.
    /// </summary>
    protected async Task LoadProduct(DocumentLineModel documentLine, Guid productId)
    {
        string[] includeProperties = ["EggProductionSystem", "UOM",
                "ProductType", "StockTrackingType"];

        var product = await _productService.FindByIdAsync(productId, includeProperties);
        documentLine.Product = product;


        // Force the Clean of the Line Total when the product is changed
        documentLine.DocumentLineAllocations.Clear();
        
        // Used to Enabled disabled the pavilion with valid Product Line
        
        OnPropertyChanged(nameof(CanChangePavillion));
    }

    /// <summary>
    /// Copies the line quantity into its allocation only when the line has a quantity, exactly one
    /// allocation exists and that allocation is not positive. For example, a line of 24 with one
    /// allocation at 0 gets 24, while two allocations, or one allocation of 10, are left alone.
    /// </summary>
    [RelayCommand]
    private void QuantityLostFocus()
    {
        if (SelectedLine is null)
            return;
        if (SelectedLine.Quantity == 0 || SelectedLine.DocumentLineAllocations.Count != 1)
            return;
        var allocation = SelectedLine.DocumentLineAllocations[0];
        if (allocation.Quantity > 0)
            return;

        allocation.Quantity = SelectedLine.Quantity;
    }

    [RelayCommand]
    public void LineDetails(DocumentLineModel? selectedLineModel)
    {

        if (selectedLineModel is null)
            return;

        // Works on a clone, so edits made in the dialog reach the grid only when confirmed.
        var selectedLine = selectedLineModel.GetDocumentLine().GetClone();

        // A copy of the pallet list; pallets the dialog adds to it are merged back into
        // HandlingUnits after confirmation.
        var existingHandlingUnits = HandlingUnits.ToList()!;

        var dialog = new DocumentLineDetailDialog(_gtDocumentType!.OperationType, IsClosed, DocumentModel.Series, selectedLine, existingHandlingUnits, null, DocumentModel.OriginLocation?.EggProducerCode, DocumentModel.OriginLocation, true);
        if (dialog.ShowDialog() != true || dialog.Result is null)
            return;
        // The index is taken after the dialog closes; if the line was removed meanwhile, the
        // result is discarded.
        var selectedIndex = DocumentModel.DocumentLines.IndexOf(selectedLineModel);
        if (selectedIndex < 0) return;
        foreach (var hu in existingHandlingUnits)
        {
            if (!HandlingUnits.Contains(hu))
                HandlingUnits.Add(hu);
        }
        // The confirmed line replaces the old one at the same position, with Quantity reset to the
        // allocation total; for example, 12 and 18 give 30.
        var model = new DocumentLineModel(dialog.Result);
        model.Quantity = model.DocumentLineAllocations.Sum(dla => dla.Quantity);
        DocumentModel.DocumentLines.RemoveAt(selectedIndex);
        DocumentModel.DocumentLines.Insert(selectedIndex, model);
    }

    public async Task<bool> OnEndOfLine()
    {
        // Adds and selects a new line, and always reports success.
        await AddLine();
        return true;
    }

    [RelayCommand]
    public async Task AddLine()
    {
        var newLine = new DocumentLineModel();
        DocumentModel.DocumentLines.Add(newLine);
        SelectedLine = newLine;
        await Task.CompletedTask;
    }

    [RelayCommand]
    public void PackLines()
    {
        // Every allocation on any line that still has no destination pallet goes onto one new
        // pallet.
        var allocationsToPack = DocumentModel.DocumentLines.SelectMany(dl => dl.DocumentLineAllocations)
                                         .Where(dla => dla.DestinationHandlingUnit is null).ToList();
        if (allocationsToPack.Count == 0)
        {
            _messageDialogManager.Show("Não existem produtos para paletizar", "Erro Validação", MessageDialogButton.Ok, MessageDialogIcon.Warning);
            return;
        }
        // Counters come only from unsaved pallets; unsaved counters 1 and 2 give 3 and label
        // PAL0003, and with none unsaved the counter restarts at 1. D4 pads to four digits, and
        // from 10000 on the label simply gets longer.
        var nextSequence = (HandlingUnits.Where(hu => !hu.Id.HasValue).Max(hu => (int?)hu.Counter) ?? 0) + 1;

        var hu = new HandlingUnit { HandlingUnitTypeId = _palletHandlingUnitType!.Id, Counter = nextSequence, LabelCode = $"PAL{nextSequence:D4}" };
        HandlingUnits.Add(hu);

        foreach (var dla in allocationsToPack)
            dla.DestinationHandlingUnit = hu;
    }
    public bool CanPackLines()
    {
        // Uses the same selection as PackLines and is true while anything is left to pack.
        var allocationsToPack = DocumentModel.DocumentLines.SelectMany(dl => dl.DocumentLineAllocations)
                                                           .Where(dla => dla.DestinationHandlingUnit is null);
        return allocationsToPack.Any();
    }
    [RelayCommand(CanExecute = nameof(CanRemoveLine))]
    public void RemoveLine()
    {
        if (SelectedLine is null)
            return;
        // HandlingUnits is not touched, so a pallet used only by this line remains listed.
        DocumentModel.DocumentLines.Remove(SelectedLine);
        OnPropertyChanged(nameof(CanChangePavillion));
    }
    private bool CanRemoveLine()
    {
        return SelectedLine is not null;
    }

    [RelayCommand]
    public async Task GridDoubleClick(DocumentLine selectedLine)
    {
        await Task.CompletedTask;

    }

    [RelayCommand]
    public void Cancel()
    {
        // The view decides how to close; nothing is saved.
        RequestClose?.Invoke();
    }

    protected bool Validate(Document document)
    {
        // On failure, shows the validator's reason and returns false.
        var validationResult = _documentValidator.Validate(document);
        if (!validationResult.IsValid)
        {
            _ = _messageDialogManager.Show(validationResult.Reason, "Erro Validação", MessageDialogButton.Ok, MessageDialogIcon.Warning);
            return false;
        }
        return true;
    }
    [RelayCommand(CanExecute = nameof(CanSave))]
    public async Task<bool> Save()
    {
        // Every allocation takes the header's destination before conversion, overwriting whatever
        // it held.
        foreach (var line in DocumentModel.DocumentLines)
        {
            foreach (var alloc in line.DocumentLineAllocations)
            {
                alloc.DestinationLocation = DocumentModel.DestinationLocation;
            }
        }

        // Lines that are neither note nor section and have no product are dropped from the saved
        // copy only; the model keeps them.
        var document = DocumentModel.GetDocument();

        // Garbage Collections
        // remove all lines without product
        document.DocumentLines = [.. document.DocumentLines.Where(dl => dl.LineType == "note" || dl.LineType == "section" || dl.Product is not null)];

        if (!Validate(document))
            return false;

        // Closing as finished asks for confirmation when any ordered line is short; for example,
        // 100 ordered with allocations of 60 and 20 totals 80. This check reads the model's lines,
        // so lines dropped above still count.
        if (document.DocumentStatus!.Code == "finished" &&
            DocumentModel.DocumentLines.Any(dl => dl.OrderedQuantity > 0 && dl.DocumentLineAllocations.Sum(dla => dla.Quantity) < dl.OrderedQuantity))
        {
            if (_messageDialogManager.Show($"Existem linha não satisfeitas\n Tem a certeza que quer fechar o documento?", "Confirmação", MessageDialogButton.OkCancel, MessageDialogIcon.Question) == MessageDialogResult.Cancel)
                return false;
        }

        // Chosen before saving, because a new document only gets its Id from the save.
        var operationSuccess = document.Id.HasValue ? "Registo Atualizado!" : "Registo Criado!";

        try
        {
            document = await _documentService.SaveDocumentAsync(document);
            // Reloads from the store so the screen shows the document as it was saved.
            await LoadDocumentAsync(document.Id!.Value);
            _ = _messageDialogManager.Show(operationSuccess, "Successo", MessageDialogButton.Ok, MessageDialogIcon.Success);

            return true;
        }
        catch (Exception ex)
        {
            var errorMessages = new StringBuilder();

            Exception? innerException = ex;
            // Collects the message of each exception in the inner chain, one per line, so wrapped
            // errors are visible.
            while (innerException != null)
            {
                _ = errorMessages.AppendLine(innerException.Message);
                innerException = innerException.InnerException;
            }

            _ = _messageDialogManager.Show($"Erro: {errorMessages}", "Erro", MessageDialogButton.Ok, MessageDialogIcon.Warning);
            return false;
        }
    }
    protected bool CanSave()
    {
        // Returns a constant true, so Save stays enabled whatever HasChanges holds.
        return true;
    }

    [RelayCommand]
    private void New()
    {
        // Starts a fresh document with the same defaults as at startup.
        PrepareNewDocument();
    }
    [RelayCommand(CanExecute = nameof(CanDuplicate))]
    private void Duplicate()
    {
        // Enabled only for a saved document; the copy stays unsaved until Save.
        DuplicateDocument();
    }

    protected bool CanDuplicate() => DocumentModel.Id != null;

    [RelayCommand(CanExecute = nameof(CanDelete))]
    private async Task Delete()
    {
        // Cancels rather than deletes: the status becomes 'canceled', and the reload replaces
        // DocumentModel, which re-queries this command so it turns off.
        if (!DocumentModel.Id.HasValue)
            return;

        if (_messageDialogManager.Show("Tem a certeza que quer cancelar este documento?", "Confirmação", MessageDialogButton.YesNo, MessageDialogIcon.Question) != MessageDialogResult.Yes)
            return;

        try
        {
            // Atualiza o status para "Cancelado"
            await _documentService.SetDocumentStatusAsync(DocumentModel.Id.Value, "canceled");

            // Recarrega o documento para refletir o novo status
            await LoadDocumentAsync(DocumentModel.Id.Value);
        }
        catch (Exception ex)
        {
            _ = _messageDialogManager.Show($"Erro ao cancelar documento: {ex.Message}", "Cancelar Documento", MessageDialogButton.Ok, MessageDialogIcon.Warning);
        }
    }
    protected bool CanDelete()
    {
        // Enabled only for a saved document that is not already canceled.
        if (!DocumentModel.Id.HasValue)
            return false;

        if (DocumentModel.DocumentStatus?.Code == "canceled")
            return false;

        return true;
    }
    [RelayCommand]
    private async Task First()
    {
        // Navigation stays within the GT type and the current series; without a series, nothing
        // happens.
        if (_gtDocumentType is null || DocumentModel.Series is null)
            return;
        var document = await _documentService.GetFirstAsync(_gtDocumentType!.Id!.Value, DocumentModel.Series!.Id!.Value);

        // Skips the reload when the target is the document already shown.
        if (document is not null && document.Id != DocumentModel.Id)
            await LoadDocumentAsync(document.Id!.Value);
    }
    [RelayCommand]
    private async Task Next()
    {
        // Next and Previous need a saved document as their starting point.
        if (DocumentModel.Id is null)
            return;
        if (_gtDocumentType is null || DocumentModel.Series is null)
            return;
        var document = await _documentService.GetNextAsync(_gtDocumentType!.Id!.Value, DocumentModel.Series!.Id!.Value, DocumentModel.Id.Value);

        if (document is not null && document.Id != DocumentModel.Id)
            await LoadDocumentAsync(document.Id!.Value);
    }
    [RelayCommand]
    private async Task Previous()
    {
        if (DocumentModel.Id is null)
            return;
        if (_gtDocumentType is null || DocumentModel.Series is null)
            return;
        var document = await _documentService.GetPreviousAsync(_gtDocumentType!.Id!.Value, DocumentModel.Series!.Id!.Value, DocumentModel.Id.Value);

        if (document is not null && document.Id != DocumentModel.Id)
            await LoadDocumentAsync(document.Id!.Value);
    }
    [RelayCommand]
    private async Task Last()
    {
        if (_gtDocumentType is null || DocumentModel.Series is null)
            return;
        var document = await _documentService.GetLastAsync(_gtDocumentType!.Id!.Value, DocumentModel.Series!.Id!.Value);

        if (document is not null && document.Id != DocumentModel.Id)
            await LoadDocumentAsync(document.Id!.Value);
    }
}
