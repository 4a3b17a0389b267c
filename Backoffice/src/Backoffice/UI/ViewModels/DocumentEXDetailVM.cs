/*
 * Backs the detail screen for EX documents, either loading an existing document or preparing a new
 * one dated today in the terminal's series. InitializeAsync first resolves lookups by code, then
 * reads the terminal's series and building, then the lists the selections bind to, and only then
 * loads the document, because LoadDocument matches its selections by Id against those lists. The
 * user builds Lines by typing product references, by attaching lines from other documents picked
 * in a search dialog, by editing lines in a detail dialog, and by packing allocations that have no
 * destination into new pallets. Lines, HandlingUnits and SourceDocuments are the shared state
 * these commands change. Save validates the screen, turns every line that has a product into a
 * document line, persists it and reloads it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading.Tasks;

using Backoffice.UI.Views;

using CloneExtensions;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Models;
using Shared.Client.ViewModels;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DI.Infrastructure;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using Shared.Util;

using System.Linq;
using System.Windows;

namespace Backoffice.UI.ViewModels;

public partial class DocumentEXDetailVM : ObservableObject
{
    /// <summary>
    /// Used only to subscribe to product updates, so that line products can be reloaded when a
    /// product changes elsewhere.
    /// </summary>
    private readonly IEntityEventStore _entityEventStore;
    /// <summary>
    /// Supplies the TerminalId that RefreshTerminal needs; without it, initialization fails and the
    /// view closes.
    /// </summary>
    private readonly SessionManager _sessionManager;

    private readonly IDocumentService _documentService;
    private readonly IDocumentStatusService _documentStatusService;
    private readonly IDocumentTypeService _documentTypeService;
    private readonly IEggProductionSystemService _eggProductionSystemService;
    private readonly IHandlingUnitService _handlingUnitService;
    private readonly IHandlingUnitTypeService _handlingUnitTypeService;
    private readonly ILotTypeService _lotTypeService;
    private readonly IMessageDialogManager _messageDialogManager;
    private readonly IProductService _productService;
    private readonly IProductTypeService _productTypeService;
    private readonly ISeriesService _seriesService;
    private readonly ITerminalService _terminalService;
    private readonly IUOMService _uomService;
    private readonly ILocationService _locationService;

    /// <summary>
    /// Null while a new document is being created; Save sets it from the stored document's Id,
    /// which turns later saves into updates and lets LoadDocument run.
    /// </summary>
    private Guid? _documentId;

    /// <summary>
    /// Resolved once by code in InitializeAsync; it gives Save its DocumentTypeId and gives the
    /// line dialog its OperationType.
    /// </summary>
    private DocumentType _exDocumentType;
    /// <summary>
    /// Type given to every pallet that PackLines creates.
    /// </summary>
    private HandlingUnitType _palletHandlingUnitType;
    private LotType _hatcheryLotType;
    private ProductType _raweggProductType;

    /// <summary>
    /// Asks the owning view to close; raised by Cancel and when initialization fails.
    /// </summary>
    public event Action? RequestClose;

    /// <summary>
    /// Destination handling units of the allocations: filled from the loaded document, extended
    /// with pallets created by PackLines and with units added in the line detail dialog.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<HandlingUnit> handlingUnits = new ObservableCollection<HandlingUnit>();

    private List<EggProductionSystem> _eggProductionSystems = new List<EggProductionSystem>();
    private List<LotType> _lotTypes = new List<LotType>();

    [ObservableProperty]
    private ObservableCollection<DocumentStatus> documentStatuses = new ObservableCollection<DocumentStatus>();

    [ObservableProperty]
    public List<UOM> uoms = new List<UOM>();
    [ObservableProperty]
    private DocumentStatus selectedDocumentStatus;

    [ObservableProperty]
    public List<Series> series = new List<Series>();
    [ObservableProperty]
    public Series selectedSeries;
    [ObservableProperty]
    public DateTime date;

    /// <summary>
    /// A new customer re-evaluates AttachDocumentCommand, because the source-document search is
    /// filtered by customer.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(AttachDocumentCommand))]
    public Customer selectedCustomer;

    [ObservableProperty]
    public ObservableCollection<Location> originLocations = new ObservableCollection<Location>();
    [ObservableProperty]
    public Location selectedOriginLocation;

    [ObservableProperty]
    public ObservableCollection<DocumentLineModel> lines = new ObservableCollection<DocumentLineModel>();

    /// <summary>
    /// Both commands depend on the current line, so they are re-evaluated whenever the selection
    /// changes.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RemoveLineCommand))]
    [NotifyCanExecuteChangedFor(nameof(PackLinesCommand))]
    public DocumentLineModel selectedLine;

    /// <summary>
    /// Comma-separated barcodes of SourceDocuments, rebuilt on every change to that collection.
    /// </summary>
    [ObservableProperty]
    string? sourceDocumentString = string.Empty;

    [ObservableProperty]
    bool isEditMode = false;

    /// <summary>
    /// True when the loaded document's status code is "finished"; it is passed to the line detail
    /// dialog.
    /// </summary>
    [ObservableProperty]
    bool isClosed = false;

    /// <summary>
    /// Navigation paths loaded eagerly with the document in LoadDocument; each dotted path reaches
    /// one level deeper, so lines come with their products, units and allocations, and those
    /// allocations with their handling units, lots, locations and products.
    /// </summary>
    string[] documentIncludes =
    [
        nameof(Document.Customer),
        nameof(Document.OriginLocation),
        nameof(Document.DocumentLines),
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}.{nameof(Product.ProductType)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}.{nameof(Product.StockTrackingType)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.UOM)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.DestinationHandlingUnit)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.Lot)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.OriginHandlingUnit)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.OriginLocation)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.Product)}",
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.UOM)}",
    ];

    /// <summary>
    /// Documents whose lines were attached; any change rebuilds SourceDocumentString through the
    /// handler wired in the constructor.
    /// </summary>
    private ObservableCollection<Document> SourceDocuments = new ObservableCollection<Document>();

    /// <summary>
    /// Resolves every service from the locator, wires handlers and starts InitializeAsync without
    /// awaiting it, so the bound properties fill in after the constructor returns; InitializeAsync
    /// reports its own failures.
    /// </summary>
    public DocumentEXDetailVM(Guid? documentId = null)
    {
        _entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
        _sessionManager = ServiceLocator.GetRequiredService<SessionManager>();
        _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
        _documentStatusService = ServiceLocator.GetRequiredService<IDocumentStatusService>();
        _documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
        _handlingUnitService = ServiceLocator.GetRequiredService<IHandlingUnitService>();
        _eggProductionSystemService = ServiceLocator.GetRequiredService<IEggProductionSystemService>();
        _handlingUnitTypeService = ServiceLocator.GetRequiredService<IHandlingUnitTypeService>();
        _lotTypeService = ServiceLocator.GetRequiredService<ILotTypeService>();
        _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
        _productService = ServiceLocator.GetRequiredService<IProductService>();
        _productTypeService = ServiceLocator.GetRequiredService<IProductTypeService>();
        _seriesService = ServiceLocator.GetRequiredService<ISeriesService>();
        _terminalService = ServiceLocator.GetRequiredService<ITerminalService>();
        _uomService = ServiceLocator.GetRequiredService<IUOMService>();
        _locationService = ServiceLocator.GetRequiredService<ILocationService>();

        this._documentId = documentId;

        // Wired before any loading so that the refill in LoadDocument also updates the displayed
        // string.
        SourceDocuments.CollectionChanged += SourceDocuments_CollectionChanged;

        // Dispatcher.Invoke returns the Task of the async lambda, so the handler awaits the
        // product refresh, which runs on the UI thread where Lines is bound.
        _entityEventStore.RegisterHandler<EntityUpdatedEvent<Product>>(async evt =>
        {
            await Application.Current.Dispatcher.Invoke(async () => { await RefreshLines(); });
        });


        InitializeAsync().ConfigureAwait(false);
    }

    private void SourceDocuments_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // For example, two source documents with barcodes DOC1 and DOC2 give "DOC1, DOC2"; an
        // empty collection gives an empty string.
        SourceDocumentString = string.Join(", ", SourceDocuments.Select(d => d.Barcode));
    }

    /// <summary>
    /// Order matters: First throws when a lookup code is missing, RefreshTerminal must finish
    /// before RefreshData because origin locations are filtered by the terminal's building, and
    /// LoadDocument or the defaults need the statuses, series and locations already in place.
    /// </summary>
    private async Task InitializeAsync()
    {
        try
        {
            var documentTypes = await _documentTypeService.GetAllAsync();
            this._exDocumentType = documentTypes.First(t => t.Code == "EX")!;

            var handlingUnitTypes = await _handlingUnitTypeService.GetAllAsync();
            this._palletHandlingUnitType = handlingUnitTypes.First(hut => hut.Code == HandlingUnitType.Pallet)!;

            this._lotTypes = await _lotTypeService.GetAllAsync();
            this._hatcheryLotType = _lotTypes.First(lt => lt.Code == "hatchery")!;

            this._eggProductionSystems = await _eggProductionSystemService.GetAllAsync();

            var productTypes = await _productTypeService.GetAllAsync();
            _raweggProductType = productTypes.First(pt => pt.Code == "rawegg")!;

            await RefreshDocumentStatuses();
            await RefreshTerminal();
            await RefreshData();

            if (this._documentId != null)
            {
                await LoadDocument();
            }
            else
            {
                Date = DateTime.Today;
                SelectedDocumentStatus = DocumentStatuses.FirstOrDefault(ds => ds.Code == "finished")!;
                // Relies on _terminalSeries from RefreshTerminal and on Series filled by
                // RefreshData; FirstOrDefault leaves the selection null if no series matches.
                SelectedSeries = Series.FirstOrDefault(s => s.Id == _terminalSeries.Id)!;
            }
        }
        catch (Exception ex)
        {
            // Covers a missing lookup code, a missing terminal setup, a document that is not found
            // and a document without lines; the message is shown and the view is asked to close.
            _messageDialogManager.Show(ex.Message, "Erro interno");
            RequestClose?.Invoke();
        }
    }

    /// <summary>
    /// Does nothing when there is no id. It loads the document with documentIncludes, throws when
    /// the document is missing or has no lines, and then rebuilds selections, lines, handling units
    /// and source documents. It is reused by Save to reload what was just stored.
    /// </summary>
    public async Task LoadDocument()
    {
        if (_documentId == null) return;

        IsEditMode = true;

        var document = await _documentService.FindByIdAsync((Guid)_documentId, documentIncludes);
        if (document is null)
        {
            throw new Exception("Documento não encontrado");
        }
        if (document.DocumentLines == null || document.DocumentLines.Count == 0)
        {
            throw new Exception("Documento sem linhas");
        }

        // These lookups match by Id against lists loaded earlier, so a status or series that is
        // missing from them leaves the selection null.
        SelectedDocumentStatus = DocumentStatuses.FirstOrDefault(ds => ds.Id == document.DocumentStatusId)!;
        SelectedSeries = Series.FirstOrDefault(s => s.Id == document.SeriesId)!;
        Date = document.Date;

        SelectedCustomer = document.Customer;

        // Relies on OriginLocation being part of documentIncludes, and on the location being in
        // OriginLocations, which only holds locations with stock under the terminal's building.
        SelectedOriginLocation = OriginLocations.FirstOrDefault(l => l.Id == document.OriginLocation.Id)!;


        // Each stored line is wrapped in a new model, replacing whatever the grid held before.
        Lines.Clear();
        foreach (var line in document.DocumentLines)
        {
            Lines.Add(new DocumentLineModel(line));
        }

        // load the handling units
        var handlingUnitIds = document.DocumentLines
            .SelectMany(dl => dl.DocumentLineAllocations ?? new List<DocumentLineAllocation>())
            .Where(dla => dla.DestinationHandlingUnitId != null)
            .Select(dla => dla.DestinationHandlingUnitId!.Value)
            .ToList();
        // The ids come from every allocation that has a destination, and the list is not
        // de-duplicated here, unlike the source document ids below; the result replaces
        // HandlingUnits.
        var handlingUnits = await _handlingUnitService.GetByIdsAsync(handlingUnitIds);
        HandlingUnits.Clear();
        foreach (var handlingUnit in handlingUnits)
        {
            HandlingUnits.Add(handlingUnit);
        }

        // load the source documents
        var sourceDocumentIds = document.DocumentLines
            .Where(dl => dl.OriginDocumentId != null)
            .Select(dl => dl.OriginDocumentId!.Value)
            .Distinct();
        // Distinct means each origin document is fetched once, even when many lines came from it.
        var sourceDocuments = await _documentService.GetByIdsAsync(sourceDocumentIds);
        SourceDocuments.Clear();
        foreach (var sourceDocument in sourceDocuments)
        {
            SourceDocuments.Add(sourceDocument);
        }

        // Relies on SelectedDocumentStatus having been matched above.
        IsClosed = SelectedDocumentStatus.Code == "finished";
    }

    /// <summary>
    /// Returns false when there is no current line, no origin location, a cancelled search or an
    /// unknown reference. An empty reference opens the product search window, an unchanged
    /// reference keeps the current product, and a new reference is looked up and then loaded
    /// through LoadProduct.
    /// </summary>
    public async Task<bool> OnReferenceLostFocus()
    {
        if (SelectedLine == null)
            return false;
        if (SelectedOriginLocation == null)
            return false;

        if (string.IsNullOrWhiteSpace(SelectedLine.ProductReference))
        {
            var productSearchDialog = new ProductSearchWindow();
            if (productSearchDialog.ShowDialog() != true || productSearchDialog.Result == null)
                return false;

            await LoadProduct(SelectedLine, productSearchDialog.Result.Id!.Value);
            return true;

        }

        // Avoids reloading the product, which would also reset the line's allocations through
        // LoadProduct.
        if (SelectedLine.ProductReference == SelectedLine.Product?.Reference)
        {
            return true;
        }

        var product = await _productService.FindByReferenceAsync(SelectedLine.ProductReference!, nameof(Product.UOM));
        if (product == null)
            return false;

        await LoadProduct(SelectedLine, product.Id!.Value);
        return true;
    }

    /// <summary>
    /// Loads the product with the navigations the grid shows and replaces all allocations with a
    /// single one that copies the line's quantity and UOM. Any lot or handling unit set earlier is
    /// discarded. A line with quantity 0 gets an allocation of 0, which QuantityLostFocus fills in
    /// later.
    /// </summary>
    public async Task LoadProduct(DocumentLineModel documentLine, Guid productId)
    {
        // Same navigations that RefreshLines reloads after product updates.
        string[] productIncludes =
        [
            nameof(Product.EggProductionSystem),
            nameof(Product.UOM),
            nameof(Product.ProductType),
            nameof(Product.StockTrackingType),
        ];

        var product = await _productService.FindByIdAsync(productId, productIncludes);
        documentLine.Product = product;

        // the line has 1 line allocation with the line's quantity and the same product
        documentLine.DocumentLineAllocations.Clear();
        documentLine.DocumentLineAllocations.Add(new DocumentLineAllocationModel
        {
            Product = product,
            Quantity = documentLine.Quantity,
            UOM = documentLine.UOM
        });
    }

    /// <summary>
    /// Fills the allocation only in the simple case. For example, line quantity 30 with one
    /// allocation of 0 gives 30, while an allocation already at 12 stays 12, and lines with two
    /// allocations or a quantity of 0 are left alone.
    /// </summary>
    [RelayCommand]
    private void QuantityLostFocus()
    {
        if (SelectedLine == null)
            return;

        if (SelectedLine.Quantity == 0 || SelectedLine.DocumentLineAllocations.Count != 1)
            return;

        // document with 1 allocation and 0 allocation quantity, fill allocation quantity
        var dla = SelectedLine.DocumentLineAllocations[0];
        if (dla.Quantity > 0)
            return;

        dla.Quantity = SelectedLine.Quantity;
    }

    /// <summary>
    /// Refills the existing collection instead of replacing it, so bindings keep pointing at the
    /// same instance.
    /// </summary>
    protected async Task RefreshDocumentStatuses()
    {
        var result = await _documentStatusService.GetAllAsync();

        DocumentStatuses.Clear();
        foreach (var ds in result)
        {
            DocumentStatuses.Add(ds);
        }
    }

    /// <summary>
    /// Set by RefreshTerminal; the building scopes origin locations and the series becomes the
    /// default for new documents.
    /// </summary>
    Terminal _terminal;
    Location _terminalBuilding;
    Series _terminalSeries;
    /// <summary>
    /// Every .Value here throws when the session has no terminal or the terminal has no series or
    /// location; InitializeAsync catches this and closes the view.
    /// </summary>
    protected async Task RefreshTerminal()
    {
        _terminal = await _terminalService.FindByIdAsync(_sessionManager.TerminalId!.Value);
        _terminalSeries = await _seriesService.FindByIdAsync(_terminal.SeriesId!.Value)!;
        // Only one parent step is taken, so a location nested two levels deep yields its direct
        // parent.
        _terminalBuilding = await _locationService.FindByIdAsync(_terminal.LocationId!.Value);

        // if the terminal location has a parent, the parent is the building
        if (_terminalBuilding.ParentId != null)
            _terminalBuilding = await _locationService.FindByIdAsync(_terminalBuilding.ParentId!.Value);
    }


    /// <summary>
    /// Called at the end of the grid row; it always appends and selects a blank line and reports
    /// that it handled the key.
    /// </summary>
    public async Task<bool> OnEndOfLine()
    {
        await AddLine();
        return true;
    }

    /// <summary>
    /// Runs the three loads at the same time; none of them depends on another, but
    /// RefreshOriginLocations needs _terminalBuilding from RefreshTerminal.
    /// </summary>
    protected async Task RefreshData()
    {
        await Task.WhenAll([
            RefreshOriginLocations(),
            RefreshSeries(),
            RefreshUOMs()
        ]);
    }

    /// <summary>
    /// Reloads only each line's product, leaving allocations and quantities as they are; ToList
    /// iterates over a snapshot, so changes to Lines during the awaits do not break the loop.
    /// </summary>
    protected async Task RefreshLines()
    {
        foreach (var line in Lines.ToList())
        {
            // Refresh the product
            if (line.Product != null)
            {
                line.Product = await _productService.FindByIdAsync(line.Product.Id!.Value, nameof(Product.EggProductionSystem), nameof(Product.UOM), nameof(Product.ProductType), nameof(Product.StockTrackingType));
            }
        }
    }

    protected async Task RefreshOriginLocations()
    {
        List<Location> originLocations = new List<Location>();

        // Only locations that have stock and whose parent is the terminal's building are offered.
        originLocations = await _locationService.GetAllAsync(
             new LocationFilter() { HasStock = true, ParentId = _terminalBuilding.Id }
        );

        // The completion source carries either success or the exception out of the UI-thread
        // delegate to the awaiting caller.
        var tcs = new TaskCompletionSource<bool>();
        Application.Current.Dispatcher.Invoke(() =>
        {
            try
            {
                // Remembers the selection by Id because Clear drops it. For example, if location X
                // is selected and still returned, X is selected again; if X is gone, the first
                // location is chosen instead.
                Guid? selectedPavilionId = null;
                if (SelectedOriginLocation != null)
                {
                    selectedPavilionId = SelectedOriginLocation.Id;
                }

                OriginLocations.Clear();
                foreach (var pavilion in originLocations)
                {
                    OriginLocations.Add(pavilion);
                }

                // Cleared first so that the selection never points at an item that is no longer in
                // the collection.
                SelectedOriginLocation = null;
                if (selectedPavilionId != null)
                {
                    SelectedOriginLocation = OriginLocations.FirstOrDefault(p => p.Id == selectedPavilionId)!;
                }

                // in case a pavilion was displayed only because it has stocks and the stock no longer 
                // this will fix the view selection. will fail silently (SelectedPavilion may result null) but the view will be ok.
                if (SelectedOriginLocation == null && OriginLocations.Count > 0)
                {
                    SelectedOriginLocation = OriginLocations.FirstOrDefault()!;
                }

                tcs.SetResult(true);
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }
        });

        await tcs.Task;
    }

    /// <summary>
    /// Same refill pattern as origin locations: the selection is kept by Id, and it stays null when
    /// the previously selected series has disappeared.
    /// </summary>
    protected async Task RefreshSeries()
    {
        var series = await _seriesService.GetAllAsync();

        Application.Current.Dispatcher.Invoke(() =>
        {
            var selectedSeriesId = SelectedSeries?.Id;

            SelectedSeries = null;
            Series.Clear();
            foreach (var d in series)
                Series.Add(d);
            if (selectedSeriesId != null)
                SelectedSeries = Series.FirstOrDefault(s => s.Id == selectedSeriesId)!;
        });
    }

    /// <summary>
    /// Uoms is a plain List, so refilling it raises no collection change notification of its own.
    /// </summary>
    protected async Task RefreshUOMs()
    {
        var uoms = await _uomService.GetAllAsync();

        Uoms.Clear();
        Uoms.AddRange(uoms);
    }

    /// <summary>
    /// Lets the user pick lines from another document of the same series and customer and copies
    /// them in as new lines that point back to their origin. They are grouped under a section line
    /// for that document, so a document attached twice extends its existing block instead of
    /// starting a new one.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanAttachDocument))]
    public async Task AttachDocument()
    {
        // find the lines already source of documents
        Dictionary<Guid, List<Guid>> sourceDocumentLineIds = new Dictionary<Guid, List<Guid>>();

        // For example, two lines taken from document D with origin lines L1 and L2 give {D: [L1,
        // L2]}, which the search dialog receives together with the series and customer.
        foreach (var line in Lines)
        {
            if (line.OriginDocumentId != null && line.OriginDocumentLineId != null)
            {
                if (!sourceDocumentLineIds.ContainsKey(line.OriginDocumentId.Value))
                {
                    sourceDocumentLineIds.Add(line.OriginDocumentId.Value, new List<Guid>());
                }

                sourceDocumentLineIds[line.OriginDocumentId.Value].Add(line.OriginDocumentLineId.Value);
            }
        }

        // The dialog comes from a factory registered in the locator; SelectedSeries must be set
        // here, while CanAttachDocument only checks the customer.
        var searchDialog = ServiceLocator.GetRequiredService<Func<DocumentECSearchDialogViewModel, IDocumentECSearchDialog>>()(
            new DocumentECSearchDialogViewModel(SelectedSeries.Id!.Value, SelectedCustomer.Id!.Value, sourceDocumentLineIds));
        var result = searchDialog.ShowDialog();
        if (result != true || result == false)
            return;

        var document = searchDialog.Result!;
        if (document == null || document.DocumentLines == null)
            return;

        // The ids of the lines chosen in the dialog are captured before the reload, because the
        // reload returns every line of the document and these ids filter it back down.
        var documentLineIds = document.DocumentLines.Select(dl => dl.Id).ToList();

        string[] docIncludes = [
            nameof(Document.OriginLocation),
            nameof(Document.Customer),
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}.{nameof(Product.ProductType)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}.{nameof(Product.StockTrackingType)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.UOM)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.Lot)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.DestinationHandlingUnit)}",
            $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.UOM)}",
        ];

        // Reloads the document with the navigations the new lines need.
        document = await _documentService.FindByIdAsync((Guid)document.Id, docIncludes);
        if (document == null || document.DocumentLines == null)
            return;

        var documentLines = document.DocumentLines.Where(dl => documentLineIds.Contains(dl.Id));
        // A section line is recognised by its LineType "section" together with the origin document
        // Id.
        var sectionDocumentLine = Lines.FirstOrDefault(l => l.OriginDocumentId == document.Id && l.LineType == "section");
        var indexToInsert = Lines.Count;

        // First attachment of this document: a section header is appended, and its lines follow
        // right after it at the end.
        if (sectionDocumentLine == null)
        {
            Lines.Add(new DocumentLineModel()
            {
                LineType = "section",
                Description = "Referente ao documento " + document.Barcode,
                OriginDocumentId = document.Id
            });
            indexToInsert = Lines.Count;
        }
        else
        {
            // For example, with Lines [section D, a, b, X], where a and b came from D, the new
            // lines go in at index 3, after b and before X, so D's block stays contiguous.
            var lastLineOfSection = Lines.LastOrDefault(l => l.OriginDocumentId == document.Id);
            if (lastLineOfSection != null)
            {
                indexToInsert = Lines.IndexOf(lastLineOfSection) + 1;
            }
        }

        foreach (var documentLine in documentLines)
        {
            // Origin lines that are already present are skipped, so attaching the same lines again
            // does not duplicate them.
            if (Lines.FirstOrDefault(l => l.OriginDocumentLineId == documentLine.Id) == null)
            {
                documentLine.OrderedQuantity = documentLine.Quantity;
                documentLine.Quantity = 0;

                documentLine.OriginDocumentId = document.Id;
                documentLine.OriginDocumentLineNumber = documentLine.LineNumber;
                documentLine.LineNumber = 0;
                documentLine.OriginDocumentLineId = documentLine.Id;
                documentLine.Id = null;

                Lines.Insert(indexToInsert, new DocumentLineModel(documentLine));
                indexToInsert++;
            }
        }
        // Selects the last line of the grid, which is not the last inserted line when the block
        // was placed before other lines.
        SelectedLine = Lines.LastOrDefault();

        // keep this documentation informed
        var sourceDocument = SourceDocuments.FirstOrDefault(d => d.Id == document.Id);
        if (sourceDocument == null)
            SourceDocuments.Add(document);

        await Task.CompletedTask;
    }

    protected bool CanAttachDocument()
    {
        return SelectedCustomer != null;
    }

    /// <summary>
    /// The dialog edits a clone and a copy of the handling unit list, so cancelling leaves the grid
    /// untouched. On confirm, units the dialog added are merged into HandlingUnits and the line is
    /// replaced at its index with a new model built from the result.
    /// </summary>
    [RelayCommand]
    public void LineDetails(DocumentLineModel selectedLineModel)
    {
        if (selectedLineModel == null) return;

        // clone the line so the dialog edits a copy
        var documentLine = selectedLineModel.GetDocumentLine().GetClone();

        // copy of the handling units, the dialog may add new ones
        var selectedHandlingUnits = HandlingUnits.ToList();

        // create a dialog to edit the line details
        var dialog = new DocumentLineDetailDialog(_exDocumentType.OperationType, IsClosed, SelectedSeries, documentLine, selectedHandlingUnits, originLocation: SelectedOriginLocation);
        if (dialog.ShowDialog() != true || dialog.Result == null)
            return;

        // get the index of the line in the collection
        var index = Lines.IndexOf(selectedLineModel);
        // If the line left Lines while the dialog was open, the result is dropped.
        if (index < 0)
            return;

        // add the handling units to the list
        foreach (var handlingUnit in selectedHandlingUnits)
        {
            // Contains keeps units already in the collection from being added twice.
            if (!HandlingUnits.Contains(handlingUnit))
                HandlingUnits.Add(handlingUnit);
        }

        var result = new DocumentLineModel(dialog.Result);

        // replace the line with the new line
        Lines.RemoveAt(index);
        Lines.Insert(index, result);
    }

    [RelayCommand]
    public async Task AddLine()
    {
        var newLine = new DocumentLineModel();
        Lines.Add(newLine);
        SelectedLine = newLine;

        await Task.CompletedTask;
    }

    /// <summary>
    /// Every allocation without a destination, across all lines, goes onto one new pallet. Its
    /// counter is one more than the highest counter among unsaved units (null Id): unsaved counters
    /// 1 and 2 give 3 and label "SSCC00000003", and no unsaved units give 1. Units that already
    /// have an Id are not counted.
    /// </summary>
    [RelayCommand]
    public void PackLines()
    {
        // List of selected lines
        var dlas = Lines
            .SelectMany(dl => dl.DocumentLineAllocations)
            .Where(dla => dla.DestinationHandlingUnit == null)
            .ToList();

        if (dlas.Count() == 0)
        {
            _messageDialogManager.Show("Não existem produtos para paletizar", "Erro Validação", MessageDialogIcon.Warning);
            return;
        }

        int newCounter = HandlingUnits.Where(hu => hu.Id == null).Select(hu => (int?)hu.Counter).Max().GetValueOrDefault() + 1;
        var newPallet = new HandlingUnit()
        {
            HandlingUnitTypeId = _palletHandlingUnitType.Id,
            Counter = newCounter,
            LabelCode = "SSCC" + newCounter.ToString("D8")
        };

        HandlingUnits.Add(newPallet);

        foreach (var dla in dlas)
        {
            dla.DestinationHandlingUnit = newPallet;
        }
    }

    /// <summary>
    /// Same predicate as PackLines: true as soon as any allocation has no destination.
    /// </summary>
    public bool CanPackLines()
    {
        return Lines
            .SelectMany(dl => dl.DocumentLineAllocations)
            .Where(dla => dla.DestinationHandlingUnit == null)
            .Any();
    }

    /// <summary>
    /// Removes the current line. Removing a section removes every line of its origin document
    /// together with that source document, and removing the last ordinary line of an origin also
    /// removes its lone section. The line at the old index, or the last line, is then selected:
    /// with 5 lines, removing index 4 selects index 3.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanRemoveLine))]
    public void RemoveLine()
    {
        if (SelectedLine == null) return;

        var indexOfCurrentLine = Lines.IndexOf(SelectedLine);

        var lineType = SelectedLine.LineType;
        var originDocumentId = SelectedLine.OriginDocumentId;

        Lines.Remove(SelectedLine);

        // When the grid becomes empty, the method stops here, before the source-document cleanup
        // below.
        if (Lines.Count == 0)
            return;

        if (originDocumentId != null)
        {
            if (lineType == "section")
            {
                // remove all the lines from the same source document
                foreach (var line in Lines.Where(l => l.OriginDocumentId == originDocumentId).ToList())
                {
                    Lines.Remove(line);
                }

                var document = SourceDocuments.FirstOrDefault(d => d.Id == originDocumentId);
                if (document != null)
                {
                    SourceDocuments.Remove(document);
                }
            }
            else
            {
                // if my document only has a section, delete that one also
                var aSectionDoc = Lines.FirstOrDefault(l => l.OriginDocumentId == originDocumentId && l.LineType == "section");
                var existsOtherLines = Lines.Any(l => l.OriginDocumentId == originDocumentId && l.LineType != "section");
                if (aSectionDoc != null && existsOtherLines == false)
                {
                    // remove all the lines from the same source document
                    foreach (var line in Lines.Where(l => l.OriginDocumentId == originDocumentId).ToList())
                    {
                        Lines.Remove(line);
                    }
                    var document = SourceDocuments.FirstOrDefault(d => d.Id == originDocumentId);
                    if (document != null)
                    {
                        SourceDocuments.Remove(document);
                    }
                }
            }
        }

        if (Lines.Count == 0)
            return;

        // Clamps the old index into the shrunken list.
        var indexOfLineToSelect = int.Min(indexOfCurrentLine, Lines.Count - 1);

        SelectedLine = Lines[indexOfLineToSelect];
    }

    private bool CanRemoveLine()
    {
        return SelectedLine != null;
    }

    [RelayCommand]
    public async Task GridDoubleClick(DocumentLine selectedLine)
    {
        await Task.CompletedTask;
    }

    [RelayCommand]
    public void Cancel()
    {
        RequestClose?.Invoke();
    }


    /// <summary>
    /// Checks the header fields and then the lines in order, showing a warning and returning false
    /// at the first failure. Only lines with a product count, and section lines are skipped. Each
    /// remaining line needs a UOM and an ordered quantity above zero, not only a quantity.
    /// </summary>
    protected async Task<bool> Validate()
    {
        if (_exDocumentType == null)
        {
            _messageDialogManager.Show("Tipo de documento inválido ou vazio", "Erro Validação", MessageDialogIcon.Warning);
            return false;
        }

        if (SelectedSeries == null)
        {
            _messageDialogManager.Show("Série inválida ou vazia", "Erro Validação", MessageDialogIcon.Warning);
            return false;
        }

        if (SelectedDocumentStatus == null)
        {
            _messageDialogManager.Show("Estado inválido ou vazio", "Erro Validação", MessageDialogIcon.Warning);
            return false;
        }

        if (SelectedCustomer == null)
        {
            _messageDialogManager.Show("Cliente inválido ou vazio", "Erro Validação", MessageDialogIcon.Warning);
            return false;
        }

        if (SelectedOriginLocation == null)
        {
            _messageDialogManager.Show("Armnazem de origem inválido ou vazio", "Erro Validação", MessageDialogIcon.Warning);
            return false;
        }

        var lines = Lines.Where(dl => dl.Product != null);
        if (lines.Count() == 0)
        {
            _messageDialogManager.Show("Sem linhas", "Erro Validação", MessageDialogIcon.Warning);
            return false;
        }

        foreach (var line in lines)
        {
            if (line.LineType == "section")
                continue;

            if (line.UOMId == null)
            {
                _messageDialogManager.Show("Existem linhas sem unidade", "Erro Validação", MessageDialogIcon.Warning);
                return false;
            }

            if (line.OrderedQuantity <= 0)
            {
                _messageDialogManager.Show("Existem linhas sem quantidade", "Erro Validação", MessageDialogIcon.Warning);
                return false;
            }
        }

        return await Task.FromResult(true);
    }

    /// <summary>
    /// A new document is built with type, series and adjusted date. An existing one is reloaded
    /// without navigations, and only its status, customer, origin location and lines are
    /// overwritten, so series and date edits are not copied onto it. Lines without a product are
    /// dropped.
    /// </summary>
    [RelayCommand]
    public async Task Save()
    {
        if (!await Validate())
            return;

        Document? document;

        if (this._documentId == null)
        {
            document = new Document
            {
                Id = this._documentId,
                DocumentTypeId = _exDocumentType.Id!.Value,
                SeriesId = SelectedSeries.Id!.Value,
                Date = DocumentUtil.AdjustTime(Date),
            };
        }
        else
        {
            var dbDocument = await _documentService.FindByIdAsync((Guid)_documentId, null);
            if (dbDocument is null)
                throw new Exception("Erro interno - documento não encontrado");

            document = dbDocument;
        }

        // The ?. operators write null when a selection is missing, although Validate has already
        // required all three.
        document.DocumentStatusId = SelectedDocumentStatus?.Id;
        document.CustomerId = SelectedCustomer?.Id;
        document.OriginLocationId = SelectedOriginLocation?.Id;

        // Filter out empty lines before saving
        document.DocumentLines = Lines
            .Where(dl => dl.Product != null)
            .Select(l => l.GetDocumentLine())
            .ToList();

        // Chosen before saving, while a new document still has a null Id.
        string updateOrCreate = document.Id == null ? "Registo Criado!" : "Registo Atualizado!";

        try
        {
            document = await _documentService.SaveDocumentAsync(document);
            // Keeps the stored Id, so LoadDocument reloads the saved state and later saves update
            // it.
            _documentId = document.Id;

            await LoadDocument();

            _messageDialogManager.Show(updateOrCreate, "Successo", MessageDialogIcon.Information);
        }
        catch (Exception ex)
        {
            // Joins the messages of the whole inner-exception chain, one per line, so
            // service-level causes are shown too.
            StringBuilder sb = new StringBuilder();
            while (ex != null)
            {
                sb.AppendLine(ex.Message);
                ex = ex.InnerException;
            }
            _messageDialogManager.Show("Erro: " + sb, "Erro", MessageDialogIcon.Warning);
        }
    }
}
