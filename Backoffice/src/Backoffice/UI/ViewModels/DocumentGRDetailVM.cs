/*
 * Backs a WPF detail screen for documents whose type code is "GR": it loads lookup data, then
 * either prepares a new document or loads an existing one, and lets the user edit lines, assign
 * raw-egg products, pack allocations onto pallets, save, cancel and step through documents of the
 * same series. Startup runs RefreshData first and only then PrepareNewDocument or
 * LoadDocumentAsync, because both read the cached document type, status mappings and bound
 * collections that RefreshData fills. Each place that replaces DocumentModel subscribes
 * DocumentModel_PropertyChanged, so a change of origin location recomputes the egg production
 * system and reloads the warehouses under that origin. Product lookups for a line are limited to
 * the raw-egg product type and the egg production system derived from the origin's producer code.
 * Save stamps the destination onto every allocation, drops lines without a product, validates,
 * persists and then reloads the saved document.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Backoffice.UI.Views;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Models;
using Shared.Client.Wpf.Helper;
using Shared.Client.Wpf.ViewModels;
using Shared.Common;
using Shared.Common.Validators;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using Shared.Services;
using System.Collections.ObjectModel;
using CloneExtensions;
using System.Text;
using System.Windows;
using Shared.DI.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;


namespace Backoffice.UI.ViewModels
{
    public partial class DocumentGRDetailVM : ObservableObject
    {
        /// <summary>
        /// Services are resolved from the service locator when the instance is created, so
        /// constructing this view model requires all of them to be registered.
        /// </summary>
        private readonly IEntityEventStore _entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
        private readonly SessionManager _sessionManager = ServiceLocator.GetRequiredService<SessionManager>();
        private readonly IDocumentService _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
        private readonly IDocumentStatusService _documentStatusService = ServiceLocator.GetRequiredService<IDocumentStatusService>();
        private readonly IDocumentTypeService _documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
        private readonly IDocumentTypeDocumentStatusMappingService _documentTypeDocumentStatusMappingService = ServiceLocator.GetRequiredService<IDocumentTypeDocumentStatusMappingService>();
        private readonly IEggProductionSystemService _eggProductionSystemService = ServiceLocator.GetRequiredService<IEggProductionSystemService>();
        private readonly IHandlingUnitService _handlingUnitService = ServiceLocator.GetRequiredService<IHandlingUnitService>();
        private readonly IHandlingUnitTypeService _handlingUnitTypeService = ServiceLocator.GetRequiredService<IHandlingUnitTypeService>();
        private readonly ILotTypeService _lotTypeService = ServiceLocator.GetRequiredService<ILotTypeService>();
        private readonly IMessageDialogManager _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
        private readonly IProductService _productService = ServiceLocator.GetRequiredService<IProductService>();
        private readonly IProductTypeService _productTypeService = ServiceLocator.GetRequiredService<IProductTypeService>();
        private readonly ISeriesService _seriesService = ServiceLocator.GetRequiredService<ISeriesService>();
        private readonly ITerminalService _terminalService = ServiceLocator.GetRequiredService<ITerminalService>();
        private readonly IUOMService _uomService = ServiceLocator.GetRequiredService<IUOMService>();
        private readonly ILocationService _locationService = ServiceLocator.GetRequiredService<ILocationService>();
        private readonly DocumentValidator _documentValidator = new DocumentValidator();

        /// <summary>
        /// Cached by RefreshData from the document type with code "GR"; used for the title, status
        /// mappings, the line dialog's operation type and record navigation.
        /// </summary>
        private DocumentType _grDocumentType;
        /// <summary>
        /// Derived from the origin location's producer code by RefreshEggProductionSystem; null
        /// while no origin is set, which leaves the product filter without an egg production
        /// system.
        /// </summary>
        private EggProductionSystem _eggProductionSystem;
        private HandlingUnitType _palletHandlingUnitType;
        private LotType _hatcheryLotType;


        /// <summary>
        /// Every product accepted on a line must be of this type, both in the search window filter
        /// and in the reference check.
        /// </summary>
        private ProductType _raweggProductType;
        private List<EggProductionSystem> _eggProductionSystems = new List<EggProductionSystem>();
        private List<LotType> _lotTypes = new List<LotType>();
        /// <summary>
        /// All type/status mappings, cached once; GetInitialDocumentStatus and LoadDocumentAsync
        /// filter them by the GR document type to find the initial and final statuses.
        /// </summary>
        private List<DocumentTypeDocumentStatusMapping> _documentTypeDocumentStatusMappings = new List<DocumentTypeDocumentStatusMapping>();
        private Terminal _terminal;
        private Series _terminalSeries;
        /// <summary>
        /// True only while RemoveLine runs, so QuantityLostFocus ignores a lost-focus event raised
        /// during that removal.
        /// </summary>
        private bool _isRemovingLine;

        /// <summary>
        /// Replacing the model re-evaluates whether Duplicate and Delete can run, and refreshes
        /// IsEditMode and DocumentTitle, since all of them depend on the model's Id and status.
        /// </summary>
        [ObservableProperty, NotifyCanExecuteChangedFor(nameof(DuplicateCommand)), NotifyCanExecuteChangedFor(nameof(DeleteCommand))]
        [NotifyPropertyChangedFor(nameof(IsEditMode)), NotifyPropertyChangedFor(nameof(DocumentTitle))]
        [NotNull]
        private DocumentModel? documentModel = new DocumentModel();

        /// <summary>
        /// A model with an Id came from the server; a new document has none until it is saved.
        /// </summary>
        public bool IsEditMode => DocumentModel.Id != null;

        [ObservableProperty]
        [NotNull]
        private ObservableCollection<HandlingUnit>? handlingUnits = new ObservableCollection<HandlingUnit>();

        [ObservableProperty]
        [NotNull]
        private ObservableCollection<DocumentStatus>? documentStatuses = new ObservableCollection<DocumentStatus>();

        [ObservableProperty]
        [NotNull]
        public ObservableCollection<Location>? pavilions = new ObservableCollection<Location>();

        [ObservableProperty]
        [NotNull]
        public ObservableCollection<Location>? warehouses = new ObservableCollection<Location>();

        [ObservableProperty]
        [NotNull]
        public ObservableCollection<UOM>? uoms = new ObservableCollection<UOM>();

        [ObservableProperty]
        [NotNull]
        public ObservableCollection<Series>? series = new ObservableCollection<Series>();

        /// <summary>
        /// Changing the selection re-evaluates RemoveLineCommand (enabled only when a line is
        /// selected) and PackLinesCommand.
        /// </summary>
        [ObservableProperty, NotifyCanExecuteChangedFor(nameof(RemoveLineCommand)), NotifyCanExecuteChangedFor(nameof(PackLinesCommand))]
        public DocumentLineModel? selectedLine;

        /// <summary>
        /// The origin may be changed only while no line holds a product, because each product
        /// allocation copies the origin's id, producer code and a lot built from it;
        /// LoadProductAsync and RemoveLine raise change notification for this property.
        /// </summary>
        public bool CanChangePavillion
        {
            get
            {
                return !DocumentModel.DocumentLines.Any(dl => dl.Product != null);
            }
        }

        [ObservableProperty]
        private bool isClosed;

        /// <summary>
        /// An existing document shows the type description followed by its barcode; a new one shows
        /// "Criar " followed by the description.
        /// </summary>
        public string DocumentTitle
        {
            get
            {
                if (DocumentModel.Id.HasValue)
                {
                    return _grDocumentType?.Description + " " + DocumentModel.Barcode;
                }
                else
                {
                    return "Criar " + _grDocumentType?.Description;
                }
            }
        }

        public event Action? RequestClose;

        /// <summary>
        /// The product-update handler reloads the products held by lines; initialization is started
        /// here but not awaited, so the constructor returns before any data is loaded.
        /// </summary>
        public DocumentGRDetailVM(Guid? documentId = null)
        {
            _entityEventStore.RegisterHandler<EntityUpdatedEvent<Product>>(evt =>
            {
                RefreshLines();
            });

            InitializeAsync(documentId);
        }

        /// <summary>
        /// Any failure while loading, including a missing lookup code or document, is shown in a
        /// dialog and then RequestClose is raised.
        /// </summary>
        private async Task InitializeAsync(Guid? documentId)
        {
            try
            {
                
                await RefreshData();

                if (!documentId.HasValue)
                {
                    PrepareNewDocument();
                }
                else
                {
                    await LoadDocumentAsync(documentId.Value);
                }
            }
            catch (Exception ex)
            {
                _messageDialogManager.Show(ex.Message, "Erro interno", MessageDialogButton.OK, icon: MessageDialogIcon.None);
                RequestClose?.Invoke();
            }
        }

        /// <summary>
        /// Order matters: the GR type must be cached before RefreshDocumentStatuses, and the
        /// terminal before PrepareNewDocument picks the terminal's series. Each First call throws
        /// when the expected code is absent, which InitializeAsync reports.
        /// </summary>
        protected async Task RefreshData()
        {
            var documentTypes = await _documentTypeService.GetAllAsync(null, false);
            _grDocumentType = documentTypes.First(t => t.Code == "GR");
            _documentTypeDocumentStatusMappings = await _documentTypeDocumentStatusMappingService.GetAllAsync(null, false);

            var handlingUnitTypes = await _handlingUnitTypeService.GetAllAsync(null, false);
            _palletHandlingUnitType = handlingUnitTypes.First(hut => hut.Code == HandlingUnitType.Pallet);
            _lotTypes = await _lotTypeService.GetAllAsync(null, false);
            _hatcheryLotType = _lotTypes.First(lt => lt.Code == "hatchery");

            _eggProductionSystems = await _eggProductionSystemService.GetAllAsync(null, false);

            var productTypes = await _productTypeService.GetAllAsync(null, false);
            _raweggProductType = productTypes.First(pt => pt.Code == "rawegg");

            await RefreshDocumentStatuses();
            await RefreshTerminal();
            // The four collection refreshes run concurrently; each marshals its work onto the UI
            // thread.
            await Task.WhenAll(
                    RefreshSeries(),
                    RefreshUOMs(),
                    RefreshPavilions(),
                    RefreshWarehouses()
                );
        }


        /// <summary>
        /// Takes only the first character of the origin's producer code and parses it as a number
        /// to match an EggProductionSystem.Code. Example: a code starting with "2" selects the
        /// system whose Code is 2. Blank codes and a non-digit first character throw, and First
        /// throws when no system has that code.
        /// </summary>
        protected void RefreshEggProductionSystem()
        {
            int eggProductionSystemCode;
            if (DocumentModel.OriginLocation == null)
            {
                _eggProductionSystem = null;
                return;
            }
            if (string.IsNullOrWhiteSpace(DocumentModel.OriginLocation.EggProducerCode))
            {
                throw new Exception("Pavilhão sem codigo de produtor");
            }
            if (!int.TryParse(DocumentModel.OriginLocation.EggProducerCode.AsSpan(0, 1), out eggProductionSystemCode))
            {
                throw new Exception("Codigo de produtor inválido");
            }

            _eggProductionSystem = _eggProductionSystems.First(e => e.Code == eggProductionSystemCode);
        }

        /// <summary>
        /// Only mappings flagged CanBeSelected with a loaded status are offered, in SortOrder
        /// order; the collection is cleared and refilled rather than replaced so bindings keep the
        /// same instance.
        /// </summary>
        protected async Task RefreshDocumentStatuses()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                string[] documentStatusIncludes = [nameof(DocumentStatus)];
                var selectableDocumentStatuses = (await _documentTypeDocumentStatusMappingService.GetByDocumentTypeIdAsync(_grDocumentType.Id.Value, documentStatusIncludes))
                .OrderBy(dsm => dsm.SortOrder)
                .Where(dsm => dsm.DocumentStatus != null && dsm.CanBeSelected)
                .Select(dsm => dsm.DocumentStatus)
                .ToList();
                DocumentStatuses.Clear();
                foreach (var documentStatus in selectableDocumentStatuses)
                {
                    DocumentStatuses.Add(documentStatus);
                }
                
            });
        }

        /// <summary>
        /// Throws if the session has no terminal id or the terminal has no series, since both use
        /// .Value.
        /// </summary>
        protected async Task RefreshTerminal()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                _terminal = await _terminalService.FindByIdAsync(_sessionManager.TerminalId.Value);
                _terminalSeries = await _seriesService.FindByIdAsync(_terminal.SeriesId.Value);
            });
        }


        /// <summary>
        /// Reloads every line's product with its related data after a product update. Iterates over
        /// a snapshot because the loop awaits, and lines may change in the meantime.
        /// </summary>
        protected async Task RefreshLines()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                foreach (var line in DocumentModel.DocumentLines.ToList())
                {
                    if (line.Product != null)
                    {
                        line.Product = await _productService.FindByIdAsync(line.Product.Id.Value, [nameof(EggProductionSystem), nameof(UOM), nameof(ProductType), nameof(Product.StockTrackingType)]);
                    }
                }
            });
        }

        /// <summary>
        /// The model's series is cleared before the collection is emptied so it never points at an
        /// object outside Series, then re-bound by Id to the freshly loaded instance.
        /// </summary>
        protected async Task RefreshSeries()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                var series = await _seriesService.GetAllAsync(null, false);
                var selectedSeriesId = DocumentModel.Series?.Id;

                DocumentModel.Series = null;
                Series.Clear();

                foreach (var s in series)
                {
                    Series.Add(s);
                }

                if (selectedSeriesId.HasValue)
                {
                    DocumentModel.Series = Series.FirstOrDefault(s => s.Id == selectedSeriesId);
                }
            });
        }

        protected async Task RefreshUOMs()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                var uoms = await _uomService.GetAllAsync(null, false);
                Uoms.Clear();
                foreach (var uom in uoms)
                {
                    Uoms.Add(uom);
                }
            });
        }


        /// <summary>
        /// Lists egg-producing locations. The previous origin is re-bound by Id to the new
        /// instance; if it is gone or none was set, the first pavilion becomes the origin, so a
        /// non-empty list always yields an origin.
        /// </summary>
        protected async Task RefreshPavilions()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                var parentLocations = await _locationService.GetAllAsync(new LocationFilter()
                {
                    ProducesEggs = true
                });

                Guid? selectedPavilionId = null;

                if (DocumentModel.OriginLocation != null)
                {
                    selectedPavilionId = DocumentModel.OriginLocation.Id;
                }

                Pavilions.Clear();

                foreach (var p in parentLocations)
                {
                    Pavilions.Add(p);
                }

                DocumentModel.OriginLocation = null;
                if (selectedPavilionId.HasValue)
                {
                    DocumentModel.OriginLocation = Pavilions.FirstOrDefault(p => p.Id == selectedPavilionId);
                }

                if (DocumentModel.OriginLocation == null && Pavilions.Count() > 0)
                {
                    DocumentModel.OriginLocation = Pavilions.FirstOrDefault();
                }
            });
        }

        /// <summary>
        /// With no origin the list is left empty. Otherwise warehouses with stock are loaded under
        /// the origin's parent, or under the origin itself when it has no parent. Example: an
        /// origin with ParentId P lists stock locations whose parent is P.
        /// </summary>
        protected async Task RefreshWarehouses()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                Warehouses.Clear();

                if (DocumentModel.OriginLocation == null)
                {
                    return;
                }

                Guid? pavilionId = DocumentModel.OriginLocation.ParentId ?? DocumentModel.OriginLocation.Id;

                var warehouses = await _locationService.GetAllAsync(new LocationFilter()
                {
                    HasStock = true,
                    ParentId = pavilionId.Value
                });

                Guid? selectedWarehouseId = null;

                if (DocumentModel.DestinationLocation != null)
                {
                    selectedWarehouseId = DocumentModel.DestinationLocation.Id;
                }

                // Cleared before refilling so the destination is never an object outside
                // Warehouses; it is then re-bound by Id or, failing that, set to the first
                // warehouse.
                DocumentModel.DestinationLocation = null;

                Warehouses.Clear();

                foreach (var w in warehouses)
                {
                    Warehouses.Add(w);
                }

                if (selectedWarehouseId.HasValue)
                {
                    DocumentModel.DestinationLocation = Warehouses.FirstOrDefault(w => w.Id == selectedWarehouseId);
                }

                if (DocumentModel.DestinationLocation == null && Warehouses.Count() > 0)
                {
                    DocumentModel.DestinationLocation = Warehouses.FirstOrDefault();
                }

            });
        }

        /// <summary>
        /// Finds the GR mapping marked IsInitial and returns the matching entry from
        /// DocumentStatuses; throws if there is no initial mapping or if that status is not among
        /// the selectable ones.
        /// </summary>
        private DocumentStatus GetInitialDocumentStatus()
        {
            var initialDocumentStatusMapping = _documentTypeDocumentStatusMappings.First(m => m.DocumentTypeId == _grDocumentType?.Id && m.IsInitial);
            return DocumentStatuses.First(ds => ds.Id == initialDocumentStatusMapping.DocumentStatusId);
        }

        /// <summary>
        /// Dates default to today, and the series defaults to the terminal's series taken from the
        /// bound collection so the selector shows it.
        /// </summary>
        private void PrepareNewDocument()
        {
            DocumentModel = new DocumentModel()
            {
                Date = DateTime.Today,
                LayDate = DateTime.Today,
                DocumentType = _grDocumentType,
                DocumentStatus = GetInitialDocumentStatus(),
                Series = Series.FirstOrDefault(s => s.Id == _terminalSeries.Id),
            };

            DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
            HandlingUnits.Clear();
            IsClosed = false;
        }

        /// <summary>
        /// Clears the Id so saving creates a new document, and drops every line's allocations so no
        /// lots or pallet assignments carry over. The date and status are reset; the lay date and
        /// lines are kept.
        /// </summary>
        private void DuplicateDocument()
        {
            var clonedDocument = DocumentModel.GetDocument();

            clonedDocument.Id = null;

            foreach (var line in clonedDocument.DocumentLines ?? new List<DocumentLine>())
            {
                line.DocumentLineAllocations = new List<DocumentLineAllocation>();
            }

            DocumentModel = new DocumentModel(clonedDocument);
            DocumentModel.Date = DateTime.Today;
            DocumentModel.DocumentStatus = GetInitialDocumentStatus();
            IsClosed = false;
            DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
        }

        /// <summary>
        /// Include paths load lines, their products, UOMs and allocations with lots and destination
        /// handling units, as the line dialog and packing read them.
        /// </summary>
        private async Task LoadDocumentAsync(Guid documentId)
        {
            var includes = new[] {
                nameof(DocumentType),
                nameof(DocumentStatus),
                nameof(DocumentModel.DestinationLocation),
                nameof(DocumentModel.OriginLocation),
                $"{nameof(DocumentModel.DocumentLines)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(Product)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(Product)}.{nameof(Product.ProductType)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(Product)}.{nameof(Product.StockTrackingType)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(UOM)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(Product)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(Product)}.{nameof(Product.ProductType)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(Product)}.{nameof(Product.StockTrackingType)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(Lot)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(DocumentLineAllocation.DestinationHandlingUnit)}",
                $"{nameof(DocumentModel.DocumentLines)}.{nameof(DocumentLine.DocumentLineAllocations)}.{nameof(UOM)}",
            };

            Document document = await _documentService.FindByIdAsync(documentId, includes);

            // A missing document or one whose lines were not returned throws, which callers report
            // as an error dialog.
            if (document == null)
            {
                throw new Exception("Documento não encontrado");
            }

            if (document.DocumentLines == null)
            {
                throw new Exception("Documento sem linhas");
            }

            DocumentModel = new DocumentModel(document);

            DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
            // A status that is not selectable, such as a final one, is added to the list so the
            // selector can still display it; otherwise the model is pointed at the list's own
            // instance.
            var documentStatus = DocumentStatuses.FirstOrDefault(ds => ds.Id == DocumentModel.DocumentStatusId);
            if (documentStatus == null)
            {
                DocumentStatuses.Add(DocumentModel.DocumentStatus);
            }
            else
            {
                DocumentModel.DocumentStatus = documentStatus;
            }

            // Series and origin are re-bound by Id to the instances in the bound collections;
            // warehouses are then reloaded for that origin before the destination is re-bound.
            DocumentModel.Series = Series.FirstOrDefault(s => s.Id == DocumentModel.SeriesId);
            DocumentModel.OriginLocation = Pavilions.FirstOrDefault(l => l.Id == DocumentModel.OriginLocationId);
            await RefreshWarehouses();
            DocumentModel.DestinationLocation = Warehouses.FirstOrDefault(l => l.Id == DocumentModel.DestinationLocationId);

            // Only handling units referenced by this document's allocations are loaded; these are
            // the pallets the line dialog and PackLines work with.
            var handlingUnitIds = document.DocumentLines.SelectMany(dl => dl.DocumentLineAllocations ?? new List<DocumentLineAllocation>()).Where(dla => dla.DestinationHandlingUnitId != null).Select(dla => dla.DestinationHandlingUnitId.Value).ToList();
            var handlingUnits = await _handlingUnitService.GetByIdsAsync(handlingUnitIds);
            HandlingUnits.Clear();
            foreach (var handlingUnit in handlingUnits)
            {
                HandlingUnits.Add(handlingUnit);
            }

            // A document whose status maps to a final state is treated as closed; First throws if
            // no GR mapping exists for its status.
            var documentStatusMapping = _documentTypeDocumentStatusMappings.First(m => m.DocumentTypeId == _grDocumentType?.Id && m.DocumentStatusId == DocumentModel.DocumentStatusId);
            IsClosed = documentStatusMapping.IsFinal;
        }

        /// <summary>
        /// Only a change of origin matters here: it recomputes the egg production system and
        /// reloads warehouses under the new origin. Neither call is awaited.
        /// </summary>
        private void DocumentModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DocumentModel.OriginLocation))
            {
                RefreshEggProductionSystem();
                RefreshWarehouses();
            }
        }

        /// <summary>
        /// Returns false when no line is selected, no origin is set, the reference is unknown or
        /// the product is not raw egg from the current egg production system; returns true
        /// otherwise, including when the search window is dismissed.
        /// </summary>
        public async Task<bool> OnReferenceLostFocus()
        {
            if (SelectedLine == null)
            {
                return false;
            }

            if (DocumentModel.OriginLocation == null)
            {
                return false;
            }

            var originFilter = new ProductFilter()
            {
                EggProductionSystemId = _eggProductionSystem?.Id,
            };
            originFilter.ProductTypeIds = new List<Guid>(1) { _raweggProductType.Id.Value };

            // An empty reference opens the product search window filtered to raw egg and the
            // current egg production system.
            if (string.IsNullOrWhiteSpace(SelectedLine.ProductReference))
            {
                var productSearchWindow = new ProductSearchWindow(originFilter);
                var result = productSearchWindow.ShowDialog();
                if (result == null || result == false || productSearchWindow.Result == null)
                {
                    return true;
                }
                await LoadProductAsync(SelectedLine, productSearchWindow.Result.Id.Value);
                return true;
            }

            // An unchanged reference returns at once, so the line's allocation and lot are not
            // rebuilt. Example: reference "A1" with Product.Reference "A1" keeps the line as is.
            if (SelectedLine.ProductReference == (SelectedLine.Product?.Reference ?? ""))
            {
                return true;
            }

            var productByRef = await _productService.FindByReferenceAsync(SelectedLine.ProductReference, new[] { nameof(UOM) });
            if (productByRef == null)
            {
                return false;
            }

            if (productByRef.ProductTypeId != _raweggProductType?.Id || productByRef.EggProductionSystemId != _eggProductionSystem?.Id)
            {
                return false;
            }

            await LoadProductAsync(SelectedLine, productByRef.Id.Value);

            return true;
        }

        /// <summary>
        /// Replaces all of the line's allocations with a single one that copies the line's quantity
        /// and UOM, the document lay date, the origin id and producer code, plus a new hatchery
        /// lot. Requires an origin and a lay date, since both are dereferenced.
        /// </summary>
        public async Task LoadProductAsync(DocumentLineModel documentLine, Guid productId)
        {
            var product = await _productService.FindByIdAsync(productId, [nameof(EggProductionSystem), nameof(UOM), nameof(ProductType), nameof(Product.StockTrackingType)]);

            documentLine.Product = product;

            documentLine.DocumentLineAllocations.Clear();
            documentLine.DocumentLineAllocations.Add(new DocumentLineAllocationModel()
            {
                OriginLocationId = DocumentModel.OriginLocation.Id,
                Product = product,
                Quantity = documentLine.Quantity,
                UOM = documentLine.UOM,
                LayDate = DocumentModel.LayDate,
                EggProducerCode = DocumentModel.OriginLocation.EggProducerCode,
                Lot = LotHelperService.CreateHatcheryLot(_hatcheryLotType, DocumentModel.Series, product, DocumentModel.LayDate.Value, DocumentModel.OriginLocation.EggProducerCode),
            });

            // Once a line holds a product the origin becomes locked, so the binding is told to
            // re-read CanChangePavillion.
            OnPropertyChanged(nameof(CanChangePavillion));
        }

        [RelayCommand]
        private void QuantityLostFocus()
        {
            if (_isRemovingLine)
            {
                return;
            }

            if (SelectedLine == null) return;
            if (SelectedLine.Quantity == 0) return;

            if (SelectedLine.DocumentLineAllocations.Count() != 1) return;

            var allocation = SelectedLine.DocumentLineAllocations[0];

            if (allocation.Quantity > 0) return;

            allocation.Quantity = SelectedLine.Quantity;
        }

        [RelayCommand]
        public void LineDetails(DocumentLineModel selectedLineModel)
        {
            if (selectedLineModel == null)
            {
                return;
            }

            var clone = selectedLineModel.GetDocumentLine().GetClone();
            var clonedHandlingUnits = HandlingUnits.ToList();

            var documentDetailWindow = new DocumentLineDetailDialog(_grDocumentType.OperationType, IsClosed, DocumentModel.Series, clone, clonedHandlingUnits, DocumentModel.LayDate, DocumentModel.OriginLocation?.EggProducerCode, DocumentModel.OriginLocation, false);
            var result = documentDetailWindow.ShowDialog();
            if (result == null || result == false || documentDetailWindow.Result == null)
            {
                return;
            }

            // The line may have left the collection while the dialog was open; then the result is
            // discarded.
            var index = DocumentModel.DocumentLines.IndexOf(selectedLineModel);
            if (index < 0)
            {
                return;
            }

            // Units created in the dialog are added to HandlingUnits; ones already present are not
            // added again.
            foreach (var handlingUnit in clonedHandlingUnits)
            {
                if (!HandlingUnits.Contains(handlingUnit))
                {
                    HandlingUnits.Add(handlingUnit);
                }
            }

            // The edited line replaces the original at the same position so the grid order is
            // kept.
            var documentLineModel = new DocumentLineModel(documentDetailWindow.Result);

            DocumentModel.DocumentLines.RemoveAt(index);
            DocumentModel.DocumentLines.Insert(index, documentLineModel);
        }

        /// <summary>
        /// Always adds an empty line and returns true.
        /// </summary>
        public async Task<bool> OnEndOfLine()
        {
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
            var linesToPack = DocumentModel.DocumentLines.SelectMany(dl => dl.DocumentLineAllocations).Where(dla => dla.DestinationHandlingUnit == null).ToList();
            if (linesToPack.Count() == 0)
            {
                _messageDialogManager.Show("Não existem produtos para paletizar", "Erro Validação", MessageDialogButton.OK, icon: MessageDialogIcon.Error);
                return;
            }

            int currentHandlingUnitCounter = HandlingUnits.Where(hu => hu.Id == null).Select(hu => (int?)hu.Counter).Max().GetValueOrDefault() + 1;
            var handlingUnit = new HandlingUnit()
            {
                HandlingUnitTypeId = _palletHandlingUnitType.Id,
                Counter = currentHandlingUnitCounter,
                LabelCode = "PAL" + currentHandlingUnitCounter.ToString("D4"),
            };
            HandlingUnits.Add(handlingUnit);

            foreach (var lineToPack in linesToPack)
            {
                lineToPack.DestinationHandlingUnit = handlingUnit;
            }
        }

        /// <summary>
        /// True when any allocation still has no destination handling unit, the same allocations
        /// PackLines would pack.
        /// </summary>
        public bool CanPackLines()
        {
            return DocumentModel.DocumentLines.SelectMany(dl => dl.DocumentLineAllocations).Any(dla => dla.DestinationHandlingUnit == null);
        }

        [RelayCommand(CanExecute = nameof(CanRemoveLine))]
        public void RemoveLine()
        {
            if (SelectedLine == null) return;

            _isRemovingLine = true;
            try
            {
                var currentIndex = DocumentModel.DocumentLines.IndexOf(SelectedLine);

                DocumentModel.DocumentLines.Remove(SelectedLine);

                if (currentIndex > DocumentModel.DocumentLines.Count - 1)
                {
                    currentIndex = DocumentModel.DocumentLines.Count - 1;
                }

                if (currentIndex >= 0)
                {
                    SelectedLine = DocumentModel.DocumentLines[currentIndex];
                }

                OnPropertyChanged(nameof(CanChangePavillion));
            }
            finally
            {
                _isRemovingLine = false;
            }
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

        /// <summary>
        /// Raises RequestClose so the owning view can close.
        /// </summary>
        [RelayCommand]
        public void Cancel()
        {
            RequestClose?.Invoke();
        }

        /// <summary>
        /// On failure the validator's reason is shown in an error dialog and false is returned.
        /// </summary>
        protected bool Validate(Document document)
        {
            ValidationResult result = _documentValidator.Validate(document);
            if (!result.IsValid)
            {
                _messageDialogManager.Show(result.Reason, "Erro Validação", MessageDialogButton.OK, icon: MessageDialogIcon.Error);
                return false;
            }
            return true;
        }

        [RelayCommand]
        public async Task Save()
        {
            foreach (var line in DocumentModel.DocumentLines)
            {
                foreach (var allocation in line.DocumentLineAllocations)
                {
                    allocation.DestinationLocation = DocumentModel.DestinationLocation;
                }
            }

            var document = DocumentModel.GetDocument();
            document.DocumentLines = document.DocumentLines.Where(dl => dl.Product != null).ToList();

            if (!Validate(document))
            {
                return;
            }

            string message = document.Id == null ? "Registo Criado!" : "Registo Atualizado!";

            try
            {
                // After a successful save the document is reloaded, so the model, handling units
                // and IsClosed reflect what the server stored.
                document = await _documentService.SaveDocumentAsync(document);
                await LoadDocumentAsync(document.Id.Value);
                _messageDialogManager.Show(message, "Successo", MessageDialogButton.OK, icon: MessageDialogIcon.Information);
            }
            catch (Exception e)
            {
                // Collects the message of the exception and each inner exception, one per line.
                // Example: an outer error wrapping an inner one shows two lines after "Erro: ".
                StringBuilder sb = new StringBuilder();
                while (e != null)
                {
                    sb.AppendLine(e.Message);
                    e = e.InnerException;
                }
                _messageDialogManager.Show("Erro: " + sb?.ToString(), "Erro", MessageDialogButton.OK, icon: MessageDialogIcon.Error);
            }
        }

        [RelayCommand]
        private void New()
        {
            PrepareNewDocument();
        }

        [RelayCommand(CanExecute = nameof(CanDuplicate))]
        private void Duplicate()
        {
            DuplicateDocument();
        }

        /// <summary>
        /// Only a saved document can be duplicated.
        /// </summary>
        protected bool CanDuplicate() => DocumentModel.Id != null;

        [RelayCommand(CanExecute = nameof(CanDelete))]
        private async Task Delete()
        {
            if (DocumentModel.Id == null)
            {
                return;
            }

            var result = _messageDialogManager.Show("Tem a certeza que quer cancelar este documento?", "Confirmação", MessageDialogButton.YesNo, icon: MessageDialogIcon.Question);
            if (result != MessageDialogResult.Yes)
            {
                return;
            }
            try
            {
                await _documentService.SetDocumentStatusAsync(DocumentModel.Id.Value, "canceled");
                await LoadDocumentAsync(DocumentModel.Id.Value);
                PrepareNewDocument();
            }
            catch (Exception e)
            {
                _messageDialogManager.Show("Erro ao cancelar documento: " + e.Message, "Cancelar Documento", MessageDialogButton.OK, icon: MessageDialogIcon.Error);
            }
        }

        /// <summary>
        /// Disabled for unsaved documents and for documents already in the "canceled" status.
        /// </summary>
        protected bool CanDelete()
        {
            if (DocumentModel.Id == null)
            {
                return false;
            }

            if (DocumentModel.DocumentStatus?.Code == "canceled")
            {
                return false;
            }

            return true;
        }

        [RelayCommand]
        private async Task First()
        {
            if (_grDocumentType == null)
            {
                return;
            }
            if (DocumentModel.Series == null)
            {
                return;
            }

            var document = await _documentService.GetFirstAsync(_grDocumentType.Id.Value, DocumentModel.Series.Id.Value, null);
            if (document == null || document.Id == DocumentModel.Id)
            {
                return;
            }
            await LoadDocumentAsync(document.Id.Value);
        }


        [RelayCommand]
        private async Task Next()
        {
            if (DocumentModel.Id == null)
            {
                return;
            }

            if (_grDocumentType == null)
            {
                return;
            }
            if (DocumentModel.Series == null)
            {
                return;
            }

            var document = await _documentService.GetNextAsync(_grDocumentType.Id.Value, DocumentModel.Series.Id.Value, DocumentModel.Id.Value, null);
            if (document == null || document.Id == DocumentModel.Id)
            {
                return;
            }
            await LoadDocumentAsync(document.Id.Value);
        }


        [RelayCommand]
        private async Task Previous()
        {
            if (DocumentModel.Id == null)
            {
                return;
            }

            if (_grDocumentType == null)
            {
                return;
            }
            if (DocumentModel.Series == null)
            {
                return;
            }

            var document = await _documentService.GetPreviousAsync(_grDocumentType.Id.Value, DocumentModel.Series.Id.Value, DocumentModel.Id.Value, null);
            if (document == null || document.Id == DocumentModel.Id)
            {
                return;
            }
            await LoadDocumentAsync(document.Id.Value);
        }


        [RelayCommand]
        private async Task Last()
        {
            if (_grDocumentType == null)
            {
                return;
            }
            if (DocumentModel.Series == null)
            {
                return;
            }

            var document = await _documentService.GetLastAsync(_grDocumentType.Id.Value, DocumentModel.Series.Id.Value, null);
            if (document == null || document.Id == DocumentModel.Id)
            {
                return;
            }
            await LoadDocumentAsync(document.Id.Value);
        }
    }
}
