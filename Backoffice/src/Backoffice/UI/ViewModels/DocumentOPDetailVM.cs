/*
 * Backs a WPF editor for production documents of type "OP", which turn a selected product's bill
 * of materials into component lines, optional byproduct lines and one finished-product line. The
 * constructor resolves services and starts an unawaited initialisation: reference data, terminal
 * context, lookups, then either an existing document or defaults. Property-change handlers link
 * the fields: product picks its BOMs, BOM and quantity rebuild component quantities, origin
 * reloads destinations, and BOM and date regenerate the lot code. Save validates, builds the
 * document entity from the line models, persists it and reloads it. `_isLoading` stops the change
 * handlers from overwriting values while a stored document is applied.
 */
using Backoffice.UI.Views;
using CloneExtensions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Win32;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Models;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using Shared.Util;
using Shared.DI.Infrastructure;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Text.Json;
using System.Windows;
using System.Windows.Threading;
using DocumentLineModel = Shared.Client.Models.DocumentLineModel;
using Shared.Services;
using System.Windows.Controls;

namespace Backoffice.UI.ViewModels
{
    public partial class DocumentOPDetailVM : ObservableValidator
    {
        /// <summary>
        /// Raised to ask the hosting view to close, both on Cancel and when initialisation fails.
        /// </summary>
        public event Action RequestClose = default!;

        private readonly IEntityEventStore _entityEventStore;
        private readonly SessionManager _sessionManager;
        private readonly IBOMService _bomService;
        private readonly IDocumentService _documentService;
        private readonly IDocumentStatusService _documentStatusService;
        private readonly IDocumentTypeService _documentTypeService;
        private readonly ILocationService _locationService;
        private readonly ILotTypeService _lotTypeService;
        private readonly IMessageDialogManager _messageDialogManager;
        private readonly IProductService _productService;
        private readonly IProductTypeService _productTypeService;
        private readonly IUOMService _uomService;
        private readonly ISeriesService _seriesService;
        private readonly ITerminalService _terminalService;

        /// <summary>
        /// Null while the document is new. It is set from the saved entity after the first
        /// successful Save, so later saves update that document.
        /// </summary>
        private Guid? _documentId;

        /// <summary>
        /// Reference entities resolved by code in InitializeAsync and RefreshDocumentStatuses.
        /// Lookups use First, so a missing code throws and InitializeAsync catches it.
        /// </summary>
        private DocumentType _opDocumentType = default!;
        private Terminal _terminal = default!;
        /// <summary>
        /// The terminal's location, or that location's parent when it has one. Origin locations are
        /// the stocked children of this location.
        /// </summary>
        private Location _terminalBuilding = default!;
        private Series _terminalSeries = default!;

        private DocumentStatus _openDocumentStatus = default!;
        private DocumentStatus _closedDocumentStatus = default!;

        /// <summary>
        /// Assigned to every lot created here, both for the finished product and for byproduct
        /// allocations.
        /// </summary>
        private LotType _productionLotType = default!;

        private ProductType _rawEggProductType = default!;


        [ObservableProperty]
        public partial ObservableCollection<DocumentStatus> DocumentStatuses { get; set; } = [];
        [ObservableProperty]
        public partial DocumentStatus SelectedDocumentStatus { get; set; } = default!;

        [ObservableProperty]
        public partial Customer SelectedCustomer { get; set; } = default!;

        [ObservableProperty]
        public partial Location SelectedOriginLocation { get; set; } = default!;
        [ObservableProperty]
        public partial Location SelectedDestinationLocation { get; set; } = default!;
        [ObservableProperty]
        public partial ObservableCollection<Location> OriginLocations { get; set; } = [];
        [ObservableProperty]
        public partial ObservableCollection<Location> DestinationLocations { get; set; } = [];

        [ObservableProperty]
        public partial ObservableCollection<BOM> Boms { get; set; } = [];
        /// <summary>
        /// Setting this runs OnSelectedBOMChanged, which rebuilds the component lines unless a
        /// document is being loaded.
        /// </summary>
        [ObservableProperty]
        public partial BOM SelectedBOM { get; set; } = default!;

        /// <summary>
        /// Number of finished units to produce. Every BOM line quantity is multiplied by it, and a
        /// change triggers a rescale of the component lines.
        /// </summary>
        [ObservableProperty]
        public partial double ProductionQuantity { get; set; } = 1;

        [ObservableProperty]
        public partial List<UOM> Uoms { get; set; } = [];

        [ObservableProperty]
        public partial List<Series> Series { get; set; } = [];
        [ObservableProperty]
        public partial Series SelectedSeries { get; set; } = default!;

        [ObservableProperty]
        public partial Product SelectedProduct { get; set; } = default!;

        [ObservableProperty]
        public partial DateTime Date { get; set; }

        [ObservableProperty]
        public partial DateTime ProductionDate { get; set; }

        [ObservableProperty]
        public partial ObservableCollection<DocumentLineModel> ComponentLines { get; set; } = [];
        [ObservableProperty]
        public partial DocumentLineModel SelectedComponentLine { get; set; } = default!;

        [ObservableProperty]
        public partial ObservableCollection<DocumentLineModel> ByproductLines { get; set; } = [];
        [ObservableProperty]
        public partial DocumentLineModel SelectedByproductLine { get; set; } = default!;

        /// <summary>
        /// Finished-product line (LineType "product"). It stays null until it is loaded from a
        /// stored document or built by GenerateProductLine when the document is saved as finished.
        /// </summary>
        [ObservableProperty]
        public partial DocumentLineModel ProductLine { get; set; } = default!;


        /// <summary>
        /// Set in InitializeAsync so that the product picker lists only products with a BOM and
        /// loads their type and production system.
        /// </summary>
        [ObservableProperty]
        public partial ProductFilter ProductFilter { get; set; } = default!;

        [ObservableProperty]
        public partial string[] ProductIncludes { get; set; } = default!;


        /// <summary>
        /// Lot code computed by GenerateLotCode. Save copies it into any production lot that has no
        /// code yet.
        /// </summary>
        [ObservableProperty]
        public partial string ProductionLot { get; set; } = string.Empty;

        [ObservableProperty]
        public partial bool IsEditMode { get; set; }
        [ObservableProperty]
        public partial bool IsClosed { get; set; }

        /// <summary>
        /// True while LoadDocument applies stored values. The BOM and production-date handlers
        /// check it so they do not clear lines or regenerate the lot code mid-load.
        /// </summary>
        private bool _isLoading = false;

        public DocumentOPDetailVM(Guid? documentId = null)
        {
            // Services come from the service locator rather than constructor parameters, so the
            // only argument is the optional id of the document to edit.
            _entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
            _sessionManager = ServiceLocator.GetRequiredService<SessionManager>();
            _bomService = ServiceLocator.GetRequiredService<IBOMService>();
            _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
            _documentStatusService = ServiceLocator.GetRequiredService<IDocumentStatusService>();
            _documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
            _locationService = ServiceLocator.GetRequiredService<ILocationService>();
            _lotTypeService = ServiceLocator.GetRequiredService<ILotTypeService>();
            _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
            _productService = ServiceLocator.GetRequiredService<IProductService>();
            _productTypeService = ServiceLocator.GetRequiredService<IProductTypeService>();
            _uomService = ServiceLocator.GetRequiredService<IUOMService>();
            _seriesService = ServiceLocator.GetRequiredService<ISeriesService>();
            _terminalService = ServiceLocator.GetRequiredService<ITerminalService>();

            _documentId = documentId;

            // Each Product update event re-fetches the products on the component lines. The work
            // is marshalled onto the UI dispatcher because the lines are bound to the view.
            _entityEventStore.RegisterHandler<EntityUpdatedEvent<Product>>(async evt =>
            {
                await Application.Current.Dispatcher.Invoke(async () =>
                {
                    await RefreshLines();
                });
            });

            // Not awaited, so the constructor returns before any data is loaded. Failures are
            // reported inside InitializeAsync through a dialog and RequestClose.
            InitializeAsync();
        }

        /// <summary>
        /// Loads everything the editor needs in dependency order. Any exception, including a
        /// missing reference code, is shown as a message and closes the window.
        /// </summary>
        protected async Task InitializeAsync()
        {
            try
            {
                var allDocumentType = await _documentTypeService.GetAllAsync();
                _opDocumentType = allDocumentType.First(t => t.Code == "OP");

                var productTypes = await _productTypeService.GetAllAsync();
                _rawEggProductType = productTypes.First(pt => pt.Code == "rawegg");

                var allLotType = await _lotTypeService.GetAllAsync();
                _productionLotType = allLotType.First(lt => lt.Code == "production");

                ProductFilter = new ProductFilter() { HasBOM = true };
                ProductIncludes = ["ProductType", "EggProductionSystem"];

                // The status list must exist before LoadDocument or the new-document defaults pick
                // a status from it. Its instances are also the ones Validate and Save compare by
                // reference.
                await RefreshDocumentStatuses();

                // RefreshTerminal runs first because RefreshOriginLocations filters by
                // `_terminalBuilding`, which it sets.
                await RefreshTerminal();
                await RefreshData();

                if (_documentId != null)
                {
                    // Carregar documento existente por id
                    await LoadDocument();
                }
                else
                {
                    // Valores por defeito quando for novo documento
                    Date = DateTime.Today;
                    // Production date keeps the current time, while the document date is truncated
                    // to today.
                    ProductionDate = DateTime.Now;
                    SelectedDocumentStatus = DocumentStatuses.FirstOrDefault(ds => ds.Code == "open");
                    SelectedSeries = Series.FirstOrDefault(s => s.Id == _terminalSeries.Id);

                    // For example, with destinations "Armazém" and "Produto Acabado", the second
                    // is chosen. If no name contains "acabado", the first destination is used.
                    SelectedDestinationLocation = DestinationLocations.FirstOrDefault(l => l.Name.Contains("acabado", StringComparison.CurrentCultureIgnoreCase));
                    if (SelectedDestinationLocation == null)
                    {
                        SelectedDestinationLocation = DestinationLocations.FirstOrDefault();
                    }
                    // The origin prefers the first location whose name lacks "acabado", so by
                    // default components and finished goods land in different locations.
                    SelectedOriginLocation = OriginLocations.FirstOrDefault(l => !l.Name.Contains("acabado", StringComparison.CurrentCultureIgnoreCase));
                    if (SelectedOriginLocation == null)
                    {
                        SelectedOriginLocation = OriginLocations.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                _messageDialogManager.Show(ex.Message, "Erro interno");
                RequestClose?.Invoke();
            }
        }

        /// <summary>
        /// Rebuilds the whole editor state from the stored document. It also runs after every
        /// successful Save, so the view shows what was persisted.
        /// </summary>
        public async Task LoadDocument()
        {
            if (_documentId == null) return;
            _isLoading = true;
            IsEditMode = true;

            // Navigation paths to eager-load, written as dotted property chains built with nameof.
            // This covers each line's product and UOM and each allocation's lot, handling units,
            // locations and product.
            var includes = new string[]
            {
                nameof(Document.Product),
                nameof(Document.Product)+"."+nameof(Product.EggProductionSystem),
                nameof(Document.BOM),
                nameof(Document.BOM)+"."+nameof(Shared.Data.Entities.BOM.Lines),
                nameof(Document.DestinationLocation),
                nameof(Document.OriginLocation),
                nameof(Document.DocumentLines),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.Product),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.Product)+"."+nameof(Product.ProductType),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.Product)+"."+nameof(Product.StockTrackingType),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.UOM),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.DocumentLineAllocations),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.DocumentLineAllocations)+"."+nameof(DocumentLineAllocation.DestinationHandlingUnit),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.DocumentLineAllocations)+"."+nameof(DocumentLineAllocation.Lot),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.DocumentLineAllocations)+"."+nameof(DocumentLineAllocation.OriginHandlingUnit),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.DocumentLineAllocations)+"."+nameof(DocumentLineAllocation.OriginLocation),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.DocumentLineAllocations)+"."+nameof(DocumentLineAllocation.Product),
                nameof(Document.DocumentLines)+"."+nameof(DocumentLine.DocumentLineAllocations)+"."+nameof(DocumentLineAllocation.UOM),
            };

            var document = await _documentService.FindByIdAsync((Guid)_documentId, includes) ?? throw new Exception("Documento não encontrado");
            if (document.DocumentLines == null) throw new Exception("Documento sem linhas");

            // Statuses and series are matched by id against the lists already loaded, so the combo
            // boxes hold the same instances they display.
            SelectedDocumentStatus = DocumentStatuses.FirstOrDefault(ds => ds.Id == document.DocumentStatusId);
            SelectedSeries = Series.FirstOrDefault(s => s.Id == document.SeriesId);

            SelectedCustomer = document.Customer;
            Date = document.Date;
            // Both casts assume a stored production document always has a production date and
            // quantity.
            ProductionDate = (DateTime)document.ProductionDate!;
            ProductionQuantity = (double)document.ProductionQuantity!;
            // Setting the product runs OnSelectedProductChanged, which loads the product's BOMs
            // and selects the first one. Because `_isLoading` is true, the BOM handler does not
            // touch the lines, and the next line replaces the selection with the stored BOM.
            SelectedProduct = document.Product;
            SelectedBOM = document.BOM;
            // Setting the origin starts an unawaited destination refresh through the change
            // handler. The explicit await below ensures the destination list is filled before the
            // stored destination is matched by id.
            SelectedOriginLocation = OriginLocations.FirstOrDefault(l => l.Id == document.OriginLocation.Id);
            await RefreshDestinationLocations();
            SelectedDestinationLocation = DestinationLocations.FirstOrDefault(l => l.Id == document.DestinationLocation.Id);

            // Lines are partitioned by LineType: blank means component, "byproduct" means
            // byproduct, and "product" is the single finished-product line, of which only the
            // first is kept.
            var componentLines = document.DocumentLines.Where(dl => string.IsNullOrWhiteSpace(dl.LineType));
            var byproductLines = document.DocumentLines.Where(dl => dl.LineType == "byproduct");
            var productLine = document.DocumentLines.FirstOrDefault(dl => dl.LineType == "product");

            ComponentLines.Clear();
            foreach (var dl in componentLines)
            {
                ComponentLines.Add(new DocumentLineModel(dl));
            }

            ByproductLines.Clear();
            foreach (var dl in byproductLines)
            {
                ByproductLines.Add(new DocumentLineModel(dl));
            }

            ProductLine = productLine == null ? null! : new DocumentLineModel(productLine);

            UpdateLotCode();

            _isLoading = false;
        }

        /// <summary>
        /// Brings the component lines in line with the selected BOM. For each BOM line it finds the
        /// component line with the same product id and sets its ordered quantity, or creates and
        /// loads a new line. For example, a BOM line of 0.5 per unit with ProductionQuantity 120
        /// gives 60. Component lines whose product is not in the BOM are left as they are.
        /// </summary>
        public async Task UpdateLineQuantities()
        {
            if (SelectedBOM == null) return;

            foreach (var bomLine in SelectedBOM.Lines ?? [])
            {
                var line = ComponentLines
                    .FirstOrDefault(l => l.ProductId == bomLine.ProductId);

                if (line == null)
                {
                    line = new DocumentLineModel()
                    {
                        OrderedQuantity = (bomLine.ProductQuantity) * this.ProductionQuantity

                    };

                    // Loads the product before the line is added, so a new row never appears
                    // without its product.
                    await LoadProduct(line, (Guid)bomLine.ProductId!);
                    ComponentLines.Add(line);
                }
                else
                {
                    line.OrderedQuantity = (bomLine.ProductQuantity) * this.ProductionQuantity;
                }
            }
        }


        /// <summary>
        /// Assigns only when the value differs, so no change notification fires when the code is
        /// unchanged.
        /// </summary>
        private void UpdateLotCode()
        {
            var lotCode = GenerateLotCode();
            if (ProductionLot != lotCode)
            {
                ProductionLot = lotCode;
            }
        }

        /// <summary>
        /// Returns an empty string while no BOM is selected. Otherwise it combines the series code,
        /// the production date and the selected product's production system code. That branch
        /// assumes a series and a product with a loaded EggProductionSystem are set.
        /// </summary>
        private string GenerateLotCode()
        {
            var lotCode = string.Empty;

            // Validar parâmetros
            if (SelectedBOM == null)
                return lotCode;

            lotCode = LotHelperService.GenerateProductionCode(SelectedSeries.Code, ProductionDate, SelectedProduct.EggProductionSystem.Code);

            return lotCode;
        }

        /// <summary>
        /// Resolves the typed reference on the selected component line and returns whether the line
        /// ends up with a product. If the reference equals the product already loaded, nothing is
        /// fetched. A non-empty reference is looked up directly. An empty reference opens the
        /// product search dialog instead, and cancelling it returns false.
        /// </summary>
        public async Task<bool> OnReferenceLostFocus()
        {
            if (SelectedComponentLine == null) return false;

            if (!string.IsNullOrWhiteSpace(SelectedComponentLine.ProductReference))
            {
                if (SelectedComponentLine.ProductReference == (SelectedComponentLine.Product?.Reference ?? ""))
                {
                    return true;
                }
                Product? product = await _productService.FindByReferenceAsync(SelectedComponentLine.ProductReference, ["UOM"]);
                if (product != null) await LoadProduct(SelectedComponentLine, product.Id!.Value);
                return product != null;
            }

            ProductSearchWindow productSearchWindow = new ProductSearchWindow();
            var res = productSearchWindow.ShowDialog();
            if (res != true || productSearchWindow.Result == null)
            {
                return false;
            }

            await LoadProduct(SelectedComponentLine, (Guid)productSearchWindow.Result.Id!);
            return true;
        }

        /// <summary>
        /// Same resolution as OnReferenceLostFocus, applied to the selected byproduct line.
        /// </summary>
        public async Task<bool> OnByproductReferenceLostFocus()
        {
            if (SelectedByproductLine == null) return false;

            if (!string.IsNullOrWhiteSpace(SelectedByproductLine.ProductReference))
            {
                if (SelectedByproductLine.ProductReference == (SelectedByproductLine.Product?.Reference ?? ""))
                {
                    return true;
                }
                Product? product = await _productService.FindByReferenceAsync(SelectedByproductLine.ProductReference, ["UOM"]);
                if (product != null) await LoadProduct(SelectedByproductLine, product.Id!.Value);
                return product != null;
            }

            ProductSearchWindow productSearchWindow = new ProductSearchWindow();
            var res = productSearchWindow.ShowDialog();
            if (res != true || productSearchWindow.Result == null)
            {
                return false;
            }

            await LoadProduct(SelectedByproductLine, (Guid)productSearchWindow.Result.Id!);
            return true;
        }

        /// <summary>
        /// Replaces the line's product with a freshly loaded one and resets its allocations to a
        /// single allocation. That allocation carries the line's current quantity and UOM, so any
        /// earlier split across lots or locations is discarded.
        /// </summary>
        public async Task LoadProduct(DocumentLineModel documentLine, Guid productId)
        {
            var includes = new string[]
            {
                nameof(Product.EggProductionSystem),
                nameof(Product.UOM),
                nameof(Product.ProductType),
                nameof(Product.StockTrackingType)
            };

            var product = await _productService.FindByIdAsync(productId, includes);

            documentLine.Product = product;
            documentLine.DocumentLineAllocations.Clear();
            documentLine.DocumentLineAllocations.Add(new DocumentLineAllocationModel() { Product = product, Quantity = documentLine.Quantity, UOM = documentLine.UOM });
        }

        /// <summary>
        /// Caches the "open" and "finished" statuses and refills the bound list with the same
        /// instances. Validate and Save compare the selection against `_closedDocumentStatus` by
        /// reference, which works because of this.
        /// </summary>
        protected async Task RefreshDocumentStatuses()
        {
            var allDocumentStatuses = await _documentStatusService.GetAllAsync();
            _openDocumentStatus = allDocumentStatuses.First(ds => ds.Code == "open");
            _closedDocumentStatus = allDocumentStatuses.First(ds => ds.Code == "finished");

            DocumentStatuses.Clear();
            foreach (var item in allDocumentStatuses)
            {
                DocumentStatuses.Add(item);
            }
        }

        /// <summary>
        /// Resolves the current session's terminal, its series and its location, all as required
        /// values. Only one parent level is followed, so a terminal placed two levels below a
        /// building would use the intermediate location as its building.
        /// </summary>
        protected async Task RefreshTerminal()
        {
            var terminal = await _terminalService.FindByIdAsync((Guid)_sessionManager.TerminalId!);
            _terminal = terminal!;

            var terminalSeries = await _seriesService.FindByIdAsync((Guid)_terminal.SeriesId!);
            _terminalSeries = terminalSeries!;

            var terminalBuilding = await _locationService.FindByIdAsync((Guid)_terminal.LocationId!);
            _terminalBuilding = terminalBuilding!;
            if (_terminalBuilding.ParentId != null)
            {
                terminalBuilding = await _locationService.FindByIdAsync((Guid)_terminalBuilding.ParentId!);
                _terminalBuilding = terminalBuilding!;
            }
        }

        public async Task<bool> OnEndOfLine()
        {
            await AddComponentLine();
            return true;
        }

        #region Methods

        /// <summary>
        /// The four lookups are fetched concurrently. The origin refresh changes
        /// SelectedOriginLocation, which also starts a destination refresh through
        /// OnSelectedOriginLocationChanged.
        /// </summary>
        protected async Task RefreshData()
        {
            await Task.WhenAll(
                RefreshSeries(),
                RefreshUOMs(),
                RefreshDestinationLocations(),
                RefreshOriginLocations()
            );
        }

        /// <summary>
        /// Iterates over a snapshot so the loop is not invalidated if the collection changes during
        /// the awaits. Only the Product reference of each line is replaced.
        /// </summary>
        protected async Task RefreshLines()
        {
            foreach (var line in ComponentLines.ToList())
            {
                if (line.Product != null)
                    line.Product = await _productService.FindByIdAsync(line.Product.Id!.Value, nameof(Product.EggProductionSystem), nameof(Product.UOM), nameof(Product.ProductType), nameof(Product.StockTrackingType));
            }
        }

        protected async Task RefreshUOMs()
        {
            var uoms = await _uomService.GetAllAsync();

            Uoms.Clear();
            foreach (var uom in uoms)
            {
                Uoms.Add(uom);
            }
        }

        /// <summary>
        /// Keeps the user's series selection across a reload. It clears the selection, refills the
        /// list and reselects by id, leaving it null if that series no longer exists.
        /// </summary>
        protected async Task RefreshSeries()
        {
            var series = await _seriesService.GetAllAsync();

            Application.Current.Dispatcher.Invoke(() =>
            {
                Guid? selectedSeriesId = SelectedSeries?.Id;
                SelectedSeries = null;

                Series.Clear();
                foreach (var s in series)
                {
                    Series.Add(s);
                }

                if (selectedSeriesId.HasValue)
                {
                    SelectedSeries = Series.FirstOrDefault(p => p.Id == selectedSeriesId.Value);
                }
            });
        }

        /// <summary>
        /// Origins are the stocked locations directly under the terminal's building.
        /// </summary>
        protected async Task RefreshOriginLocations()
        {
            List<Location> originLocations = [];

            var locations = await _locationService.GetAllAsync(new LocationFilter()
            {
                HasStock = true,
                ParentId = _terminalBuilding.Id
            });

            originLocations = locations;

            // Exceptions raised while refilling on the dispatcher are stored in the task source
            // and rethrown at the await below, so callers see them.
            var tcs = new TaskCompletionSource<bool>();
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    Guid? selectedPavilionId = null;
                    if (SelectedOriginLocation != null)
                    {
                        selectedPavilionId = SelectedOriginLocation!.Id;
                    }

                    OriginLocations.Clear();

                    foreach (var l in originLocations)
                    {
                        OriginLocations.Add(l);
                    }

                    // The previous selection is restored by id if it is still listed; otherwise
                    // the first origin is chosen, and it stays null only when the list is empty.
                    SelectedOriginLocation = null;
                    if (selectedPavilionId != null)
                    {
                        SelectedOriginLocation = OriginLocations.FirstOrDefault(p => p.Id == selectedPavilionId);
                    }

                    if (SelectedOriginLocation == null && OriginLocations.Count() > 0)
                    {
                        SelectedOriginLocation = OriginLocations.FirstOrDefault();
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
        /// Destinations are the stocked siblings of the origin, excluding the origin itself. The
        /// parent is the origin's parent, or the origin when it has none. With no origin selected,
        /// the list is left empty.
        /// </summary>
        protected async Task RefreshDestinationLocations()
        {
            DestinationLocations.Clear();

            if (SelectedOriginLocation == null)
                return;

            List<Location> destinationLocations = [];


            var buildingId = SelectedOriginLocation.ParentId != null ? SelectedOriginLocation.ParentId : SelectedOriginLocation.Id;

            var locations = await _locationService.GetAllAsync(new LocationFilter()
            {
                HasStock = true,
                ParentId = buildingId
            });

            destinationLocations = locations.Where(l => l.Id != SelectedOriginLocation.Id).ToList();

            var tcs = new TaskCompletionSource<bool>();
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    Guid? selectedWarehouseId = null;
                    if (SelectedDestinationLocation != null)
                    {
                        selectedWarehouseId = SelectedDestinationLocation.Id;
                    }

                    // Cleared before the list is refilled, then restored by id or defaulted to the
                    // first entry, as in RefreshOriginLocations.
                    SelectedDestinationLocation = null;

                    DestinationLocations.Clear();

                    foreach (var w in destinationLocations)
                    {
                        DestinationLocations.Add(w);
                    }

                    if (selectedWarehouseId != null)
                    {
                        SelectedDestinationLocation = DestinationLocations.FirstOrDefault(w => w.Id == selectedWarehouseId);
                    }

                    if (SelectedDestinationLocation == null && DestinationLocations.Count() > 0)
                    {
                        SelectedDestinationLocation = DestinationLocations.FirstOrDefault();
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
        /// Checks run in a fixed order, and the first failure shows its message and returns false.
        /// Header fields are checked first, then that there is at least one component line and
        /// every line has a product, reference, description, positive quantity and unit.
        /// </summary>
        protected async Task<bool> Validate()
        {
            if (_opDocumentType == null)
            {
                _messageDialogManager.Show("Tipo de documento inválido ou vazio", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                return false;
            }

            if (SelectedDocumentStatus == null)
            {
                _messageDialogManager.Show("Estado inválido ou vazio", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                return false;
            }
            if (SelectedProduct == null)
            {
                _messageDialogManager.Show("Produto inválido ou vazio", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                return false;
            }
            if (SelectedBOM == null)
            {
                _messageDialogManager.Show("Ficha técnica inválida ou vazia", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                return false;
            }
            if (ProductionQuantity <= 0)
            {
                _messageDialogManager.Show("Quantidade inválida ou vazia", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                return false;
            }
            if (SelectedOriginLocation == null)
            {
                _messageDialogManager.Show("Local Componentes inválido ou vazio", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                return false;
            }
            if (SelectedDestinationLocation == null)
            {
                _messageDialogManager.Show("Local Produto Acabado inválido ou vazio", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                return false;
            }

            if (ComponentLines.Count == 0)
            {
                _messageDialogManager.Show("Sem linhas", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                return false;
            }

            foreach (var line in ComponentLines)
            {
                if (line.Product == null || string.IsNullOrWhiteSpace(line.ProductReference) || string.IsNullOrWhiteSpace(line.Description))
                {
                    _messageDialogManager.Show("Existem linhas sem produto", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                    return false;
                }
                if (line.OrderedQuantity <= 0)
                {
                    _messageDialogManager.Show("Existem linhas sem quantidade", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                    return false;
                }
                if (line.UOMId == null)
                {
                    _messageDialogManager.Show("Existem linhas sem unidade", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                    return false;
                }
            }

            // When finishing, each component line's allocated quantities must add up to at least
            // the ordered quantity. For example, ordered 60 with allocations of 40 and 15 (55) is
            // rejected.
            if (SelectedDocumentStatus == _closedDocumentStatus)
            {
                // Quando o documento está a ser finalizado, as linhas têm de estar satisfeitas

                foreach (var line in ComponentLines)
                {
                    if (line.DocumentLineAllocations.Sum(dla => dla.Quantity) < line.OrderedQuantity)
                    {
                        _messageDialogManager.Show("Existem linhas não satisfeitas", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
                        return false;
                    }
                    foreach (var allocation in line.DocumentLineAllocations)
                    {
                    }
                }
            }


            return await Task.FromResult(true);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Opens the line detail dialog on a cloned entity, so cancelling leaves the grid row
        /// untouched.
        /// </summary>
        [RelayCommand]
        public void LineDetails(DocumentLineModel selectedLineModel)
        {
            if (selectedLineModel == null) return;

            var selectedLine = selectedLineModel.GetDocumentLine().GetClone();

            // Uses SelectedOriginLocation without a null check, so an origin must be selected
            // before details are opened.
            DocumentLineDetailDialog documentLineDetailWindow = new(_opDocumentType.OperationType, this.IsClosed, this.SelectedSeries, selectedLine, [], null, SelectedOriginLocation.EggProducerCode, SelectedOriginLocation);
            var result = documentLineDetailWindow.ShowDialog();

            if (result != true || documentLineDetailWindow.Result == null)
            {
                return;
            }

            // The index is taken after the dialog closes. If the row was removed meanwhile, the
            // result is dropped.
            var i = ComponentLines.IndexOf(selectedLineModel);

            if (i < 0)
                return;
            var clone = new DocumentLineModel(documentLineDetailWindow.Result);

            // The line's quantity becomes the sum of its allocations. For example, allocations of
            // 10 and 5 give 15.
            clone.Quantity = clone.DocumentLineAllocations.Sum(dla => dla.Quantity);

            ComponentLines.RemoveAt(i);
            ComponentLines.Insert(i, clone);
        }

        [RelayCommand]
        public async Task AddComponentLine()
        {
            var documentLine = new DocumentLineModel();

            if (SelectedComponentLine == null)
            {
                ComponentLines.Add(documentLine);
            }
            else
            {
                int index = ComponentLines.IndexOf(SelectedComponentLine) + 1;
                ComponentLines.Insert(index, documentLine);
            }
            SelectedComponentLine = documentLine;
            await Task.CompletedTask;
        }

        [RelayCommand]
        public async Task RemoveComponentLine()
        {
            if (SelectedComponentLine == null) return;

            var index = ComponentLines.IndexOf(SelectedComponentLine);

            ComponentLines.Remove(SelectedComponentLine);
            if (ComponentLines.Count == 0) return;
            var newIndex = int.Min(index, ComponentLines.Count - 1);
            SelectedComponentLine = ComponentLines[newIndex];

            await Task.CompletedTask;
        }

        [RelayCommand]
        public async Task GridDoubleClick(DocumentLine selectedComponentLine)
        {
            await Task.CompletedTask;
        }

        [RelayCommand]
        public async Task Cancel()
        {
            RequestClose?.Invoke();
            await Task.CompletedTask;
        }

        /// <summary>
        /// Builds the finished-product line for the whole ProductionQuantity, with one allocation
        /// into the destination location under a new production lot. The lot has no code here; Save
        /// fills it in. The product's UOM must be present in Uoms, because First is used.
        /// </summary>
        private void GenerateProductLine()
        {
            var uom = Uoms.First(u => u.Id == SelectedProduct.UOMId);
            var productionLot = new Lot()
            {
                LotType = _productionLotType,
                Series = SelectedSeries,
                Product = SelectedProduct,
            };

            ProductLine = new(new()
            {
                LineType = "product",
                Product = SelectedProduct,
                UOM = uom,
                OrderedQuantity = this.ProductionQuantity,
                Quantity = this.ProductionQuantity,
                DocumentLineAllocations = [new()
                {
                    Product = SelectedProduct,
                    UOM = uom,
                    Lot = productionLot,
                    Quantity = this.ProductionQuantity,
                    DestinationLocation = this.SelectedDestinationLocation
                }]
            });
        }

        [RelayCommand]
        public async Task AddByproductLine()
        {
            DocumentLineModel line = new() { LineType = "byproduct" };
            ByproductLines.Add(line);

            await Task.CompletedTask;
        }

        [RelayCommand]
        public async Task RemoveByproductLine()
        {
            if (SelectedByproductLine == null) return;

            var index = ByproductLines.IndexOf(SelectedByproductLine);

            ByproductLines.Remove(SelectedByproductLine);
            if (ByproductLines.Count == 0) return;
            var newIndex = int.Min(index, ByproductLines.Count - 1);
            SelectedByproductLine = ByproductLines[newIndex];

            await Task.CompletedTask;
        }

        [RelayCommand]
        public async Task Save()
        {
            if (!await Validate()) return;

            if (SelectedDocumentStatus == _closedDocumentStatus && ProductLine == null)
            {
                GenerateProductLine();
            }

            Document document;
            // New documents take their type and series from the terminal context, and their
            // product and BOM from the selection. Existing documents are re-fetched, and only
            // status, locations, quantity and lines are overwritten.
            if (_documentId == null)
            {
                document = new Document()
                {
                    Id = _documentId,
                    DocumentTypeId = _opDocumentType.Id!.Value,
                    SeriesId = _terminalSeries.Id!.Value,
                    Date = DocumentUtil.AdjustTime(this.Date),
                    ProductionDate = this.ProductionDate,
                    ProductId = SelectedProduct.Id!,
                    BOMId = SelectedBOM.Id!
                };
            }
            else
            {
                document = await _documentService.FindByIdAsync((Guid)_documentId) ?? throw new Exception("Erro interno - documento não encontrado");
            }
            document.DocumentStatusId = SelectedDocumentStatus.Id;
            document.DestinationLocationId = this.SelectedDestinationLocation.Id;
            document.OriginLocationId = this.SelectedOriginLocation.Id;
            document.ProductionQuantity = this.ProductionQuantity;

            // Linhas de componentes
            // Converter todas as linhas do ViewModel para o tipo Entity
            document.DocumentLines = ComponentLines.Select(l => l.GetDocumentLine())
                // concatenar subprodutos
                .Concat(ByproductLines.Select(l => l.GetDocumentLine()))
                //converter para uma List do tipo Entity
                .ToList();

            // Verificar se existe uma nova linha de produto e adiciona-la à lista de linhas do documento
            if (ProductLine != null)
            {
                // The product line always has exactly one allocation (see GenerateProductLine).
                // Its lot takes the current lot code only if none has been set.
                var productionLot = ProductLine.DocumentLineAllocations[0].Lot!;
                if (string.IsNullOrWhiteSpace(productionLot.Code))
                {
                    productionLot.Code = this.ProductionLot;
                }
                document.DocumentLines.Add(ProductLine.GetDocumentLine());
            }
            // Each byproduct line is forced to a complete state. Its quantity equals the ordered
            // quantity, and its first allocation, created if missing, gets that quantity, the
            // destination location and, if absent, a new production lot with the current lot code.
            document.DocumentLines.ForEach(l =>
            {
                if (l.LineType == "byproduct")
                {
                    l.Quantity = l.OrderedQuantity;
                    if (l.DocumentLineAllocations == null) l.DocumentLineAllocations = [];
                    if (l.DocumentLineAllocations.Count == 0)
                    {
                        l.DocumentLineAllocations.Add(new());
                    }
                    var allocation = l.DocumentLineAllocations[0];
                    allocation.Quantity = l.OrderedQuantity;
                    allocation.DestinationLocation = this.SelectedDestinationLocation;
                    if (allocation.Lot == null)
                    {
                        allocation.Lot = new Lot()
                        {
                            LotType = _productionLotType,
                            Series = this.SelectedSeries,
                            Product = this.SelectedProduct,
                            Code = this.ProductionLot
                        };
                    }
                }
            });

            // For a new document the Id is still null, which selects the "created" message.
            string successMessage = document.Id! == null ? "Registo Criado!" : "Registo Atualizado!";
            try
            {
                document = await _documentService.SaveDocumentAsync(document);
                _documentId = document.Id;
                // Reloading after the save refreshes ids and stored values and switches the editor
                // to edit mode.
                await LoadDocument();
                _messageDialogManager.Show(successMessage, "Successo", MessageDialogButton.OK, MessageDialogIcon.Information);
            }
            catch (Exception ex)
            {
                // Collects the message of every exception in the InnerException chain so nested
                // persistence errors are shown too.
                var sb = new System.Text.StringBuilder();
                while (ex != null)
                {
                    sb.AppendLine(ex.Message);
                    ex = ex.InnerException!;
                }
                _messageDialogManager.Show("Erro: " + sb?.ToString(), "Erro", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Not awaited. Every origin change reloads the destination list, which excludes the new
        /// origin.
        /// </summary>
        partial void OnSelectedOriginLocationChanged(Location oldValue, Location newValue)
        {
            _ = RefreshDestinationLocations();
        }

        /// <summary>
        /// Ignored during LoadDocument so stored component lines are kept. Otherwise all component
        /// lines are cleared and rebuilt from the new BOM, and a null BOM leaves the list empty.
        /// </summary>
        async partial void OnSelectedBOMChanged(BOM oldValue, BOM newValue)
        {
            if (_isLoading) return;

            ComponentLines.Clear();

            if (newValue == null) return;

            await UpdateLineQuantities();
            UpdateLotCode();
        }

        /// <summary>
        /// Rescales the ordered quantity of every component line that matches a BOM line. It does
        /// nothing when no BOM is selected.
        /// </summary>
        async partial void OnProductionQuantityChanged(double oldValue, double newValue)
        {
            await UpdateLineQuantities();
        }

        /// <summary>
        /// Resets the BOM list and selection, then synchronously waits for the product's BOMs with
        /// their lines. Selecting the first BOM runs OnSelectedBOMChanged.
        /// </summary>
        partial void OnSelectedProductChanged(Product oldValue, Product newValue)
        {
            Boms.Clear();
            SelectedBOM = null!;
            if (newValue == null) return;
            var boms = Task.Run(() => _bomService.GetByProductIdAsync((Guid)newValue.Id!, ["Lines"])).Result!;
            if (boms.Count > 0)
            {
                foreach (var bom in boms)
                {
                    Boms.Add(bom);
                }
                SelectedBOM = Boms.First();
            }
        }

        /// <summary>
        /// The lot code depends on the production date, so it is regenerated, except while a
        /// document is loading.
        /// </summary>
        partial void OnProductionDateChanged(DateTime oldValue, DateTime newValue)
        {
            if (_isLoading) return;

            UpdateLotCode();
        }


        #endregion
    }
}
