/*
 * Backs a WPF detail window for documents whose type has the code "RM". It loads one such document
 * or starts a blank one, and lets the user edit its lines, attach lines from another document and
 * group unpacked allocations onto new pallets. It can also save, finish, send to quality control,
 * cancel, or step through documents of the same series. The constructor starts InitializeAsync
 * without awaiting it. InitializeAsync runs RefreshData before building any document, because
 * PrepareNewDocument and LoadDocumentAsync match against the type, mappings, terminal series and
 * bound lists that RefreshData fills. Every path that replaces DocumentModel subscribes
 * DocumentModel_PropertyChanged to the new instance and calls RefreshVisibilities to set the
 * finish and return buttons.
 */
using Backoffice.UI.Views;
using CloneExtensions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Models;
using Shared.Client.Wpf.Helper;
using Shared.Common;
using Shared.Common.Validators;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DI.Infrastructure;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Windows;

namespace Backoffice.UI.ViewModels
{
    public partial class DocumentRMDetailVM : ObservableObject
    {
        /// <summary>
        /// Asks the hosting view to close the window. InitializeAsync raises it when loading fails,
        /// and Cancel raises it directly.
        /// </summary>
        public event Action? RequestClose;
        /// <summary>
        /// Set by the owning view. Return uses it as the owner of the return dialog.
        /// </summary>
        public Window? Window { get; set; }

        private readonly IEntityEventStore _entityEventStore;
        private readonly SessionManager _sessionManager;
        private readonly IDocumentService _documentService;
        private readonly IDocumentStatusService _documentStatusService;
        private readonly IDocumentTypeService _documentTypeService;
        private readonly IDocumentTypeDocumentStatusMappingService _documentTypeDocumentStatusMappingService;
        private readonly IHandlingUnitService _handlingUnitService;
        private readonly IHandlingUnitTypeService _handlingUnitTypeService;
        private readonly ILocationService _locationService;
        private readonly ILogger<DocumentRMDetailVM> _logger;
        private readonly IMessageDialogManager _messageDialogManager;
        private readonly IProductService _productService;
        private readonly IUOMService _uomService;
        private readonly ISeriesService _seriesService;
        private readonly ITerminalService _terminalService;

        /// <summary>
        /// Filled by RefreshData with the document type whose code is "RM". Later code dereferences
        /// it, so RefreshData has to finish before a document is built.
        /// </summary>
        private DocumentType _rmDocumentType;
        /// <summary>
        /// Pallet handling-unit type found by RefreshData. PackLines gives every pallet it creates
        /// this type's Id.
        /// </summary>
        private HandlingUnitType _palletHandlingUnitType;
        /// <summary>
        /// Terminal of the current session and its series, both loaded by RefreshTerminal.
        /// PrepareNewDocument preselects this series on a new document.
        /// </summary>
        private Terminal _terminal;
        private Series _terminalSeries;

        /// <summary>
        /// Grid line under the cursor. Changing it re-evaluates whether RemoveLine and PackLines
        /// can run, which is the only point where PackLines is re-checked.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(RemoveLineCommand))]
        [NotifyCanExecuteChangedFor(nameof(PackLinesCommand))]
        public DocumentLineModel selectedLine;

        /// <summary>
        /// True when the loaded document's status is mapped as final for the RM type. It is passed
        /// to the line detail dialog and is required by Return.
        /// </summary>
        [ObservableProperty]
        private bool isClosed;

        /// <summary>
        /// Set to true by DocumentModel_PropertyChanged whenever the current model raises a
        /// property change.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
        private bool hasChanges;

        [ObservableProperty]
        private bool isFinishButtonVisible;

        [ObservableProperty]
        private bool isReturnButtonVisible;

        /// <summary>
        /// For a stored document this is the type description plus the barcode; for an unsaved one
        /// it is "Criar" plus the description. It is re-read whenever DocumentModel is replaced.
        /// </summary>
        public string DocumentTitle
        {
            get
            {
                if (DocumentModel.Id != null)
                {
                    return $"{_rmDocumentType?.Description} {DocumentModel.Barcode}";
                }
                return $"Criar {_rmDocumentType?.Description}";
            }
        }

        /// <summary>
        /// Used only by Validate, on the document built in Save.
        /// </summary>
        private readonly DocumentValidator _documentValidator = new DocumentValidator();

        /// <summary>
        /// Status mappings for all document types, loaded by RefreshData. GetInitialDocumentStatus
        /// and LoadDocumentAsync filter them by the RM type's Id to find the initial status and
        /// whether a status is final.
        /// </summary>
        private List<DocumentTypeDocumentStatusMapping> _documentTypeDocumentStatusMappings = new List<DocumentTypeDocumentStatusMapping>();

        /// <summary>
        /// Replacing the model re-evaluates Duplicate and Delete and notifies IsEditMode and
        /// DocumentTitle, since both depend on its Id. Edits inside the model are reported through
        /// DocumentModel_PropertyChanged instead.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(DuplicateCommand))]
        [NotifyCanExecuteChangedFor(nameof(DeleteCommand))]
        [NotifyPropertyChangedFor(nameof(IsEditMode))]
        [NotifyPropertyChangedFor(nameof(DocumentTitle))]
        private DocumentModel documentModel = new DocumentModel();

        /// <summary>
        /// A document counts as stored once it has an Id.
        /// </summary>
        public bool IsEditMode => DocumentModel.Id != null;

        /// <summary>
        /// Handling units for the current document: those referenced by its allocations after
        /// loading, plus pallets added by PackLines or by the line detail dialog. Pallets that have
        /// not been saved yet have a null Id.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<HandlingUnit> handlingUnits = new ObservableCollection<HandlingUnit>();

        /// <summary>
        /// Statuses that may be selected for the RM type, in mapping SortOrder. LoadDocumentAsync
        /// appends a loaded document's status when it is not already in this list.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<DocumentStatus> documentStatuses = new ObservableCollection<DocumentStatus>();

        [ObservableProperty]
        public ObservableCollection<Location> locations = new ObservableCollection<Location>();

        [ObservableProperty]
        public ObservableCollection<UOM> uoms = new ObservableCollection<UOM>();

        [ObservableProperty]
        public ObservableCollection<Series> series = new ObservableCollection<Series>();

        /// <summary>
        /// Barcodes of SourceDocuments joined with commas. For example, attached documents with
        /// barcodes A1 and B2 give "A1, B2".
        /// </summary>
        [ObservableProperty]
        private string sourceDocumentString = string.Empty;

        /// <summary>
        /// Documents whose lines are attached. AttachDocument adds each document only once by Id,
        /// and RemoveLine drops a document when its group of lines goes away.
        /// </summary>
        private ObservableCollection<Document> SourceDocuments = new ObservableCollection<Document>();

        [ObservableProperty]
        private string finishButtonColor = string.Empty;

        /// <summary>
        /// Every dependency is resolved through the service locator, so all of these services must
        /// be registered before this view model is created. InitializeAsync is not awaited, so the
        /// constructor returns before any data is loaded, and load failures are handled inside
        /// InitializeAsync.
        /// </summary>
        public DocumentRMDetailVM(Guid? documentId = null)
        {
            _entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
            _sessionManager = ServiceLocator.GetRequiredService<SessionManager>();
            _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
            _documentStatusService = ServiceLocator.GetRequiredService<IDocumentStatusService>();
            _documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
            _documentTypeDocumentStatusMappingService = ServiceLocator.GetRequiredService<IDocumentTypeDocumentStatusMappingService>();
            _handlingUnitService = ServiceLocator.GetRequiredService<IHandlingUnitService>();
            _handlingUnitTypeService = ServiceLocator.GetRequiredService<IHandlingUnitTypeService>();
            _locationService = ServiceLocator.GetRequiredService<ILocationService>();
            _logger = ServiceLocator.GetRequiredService<ILogger<DocumentRMDetailVM>>();
            _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
            _productService = ServiceLocator.GetRequiredService<IProductService>();
            _uomService = ServiceLocator.GetRequiredService<IUOMService>();
            _seriesService = ServiceLocator.GetRequiredService<ISeriesService>();
            _terminalService = ServiceLocator.GetRequiredService<ITerminalService>();

            // Subscribed before loading starts, so the clears and adds done by loading already
            // update SourceDocumentString.
            SourceDocuments.CollectionChanged += SourceDocuments_CollectionChanged;
            // Any product update re-fetches the products on the current lines. The returned task
            // is discarded, so this handler does not observe its errors.
            _entityEventStore.RegisterHandler<EntityUpdatedEvent<Product>>(evt =>
            {
                _ = RefreshLines();
            });
            _ = InitializeAsync(documentId);
        }

        /// <summary>
        /// Rebuilds the joined text on every add, remove or clear, so it always mirrors the
        /// collection.
        /// </summary>
        private void SourceDocuments_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            SourceDocumentString = string.Join(", ", SourceDocuments.Select(d => d.Barcode));
        }

        /// <summary>
        /// With no id, this prepares a blank document; otherwise it loads that document. Any
        /// exception, such as a missing "RM" type, a missing document or a status without a
        /// mapping, is logged and shown, and the window is asked to close.
        /// </summary>
        private async Task InitializeAsync(Guid? documentId)
        {
            try
            {
                await RefreshData();
                if (documentId == null)
                {
                    PrepareNewDocument();
                    return;
                }
                await LoadDocumentAsync(documentId.Value);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "DocumentRMDetailVM.InitializeAsync");
                _messageDialogManager.Show(ex.Message,
                                         "Erro interno", MessageDialogButton.Ok, MessageDialogIcon.Error);
                RequestClose?.Invoke();
            }
        }

        /// <summary>
        /// Order matters here. RefreshDocumentStatuses needs _rmDocumentType, and
        /// PrepareNewDocument needs _terminalSeries from RefreshTerminal. The series, unit and
        /// location lists do not depend on each other, so they load in parallel. First throws if no
        /// type has the code "RM" or no pallet handling-unit type exists.
        /// </summary>
        protected async Task RefreshData()
        {
            var documentTypes = await _documentTypeService.GetAllAsync();
            _rmDocumentType = documentTypes.First(t => t.Code == "RM");
            _documentTypeDocumentStatusMappings = await _documentTypeDocumentStatusMappingService.GetAllAsync();
            var handlingUnitTypes = await _handlingUnitTypeService.GetAllAsync();
            _palletHandlingUnitType = handlingUnitTypes.First(hut => hut.Code == HandlingUnitType.Pallet);
            await RefreshDocumentStatuses();
            await RefreshTerminal();
            await Task.WhenAll(RefreshSeries(), RefreshUOMs(), RefreshLocations());
        }

        protected async Task RefreshDocumentStatuses()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                // Keeps only mappings with a loaded status that are flagged CanBeSelected, in
                // SortOrder. For example, mappings with SortOrder 2 (selectable), 1 (selectable)
                // and 3 (not selectable) give the statuses of 1 and then 2.
                var mappings = await _documentTypeDocumentStatusMappingService.GetByDocumentTypeIdAsync(_rmDocumentType.Id!.Value, ["DocumentStatus"]);
                var statuses = mappings.OrderBy(dsm => dsm.SortOrder)
                                       .Where(dsm => dsm.DocumentStatus != null && dsm.CanBeSelected)
                                       .Select(dsm => dsm.DocumentStatus)
                                       .ToList();
                DocumentStatuses.Clear();
                foreach (var status in statuses)
                {
                    DocumentStatuses.Add(status);
                }
            });
        }

        /// <summary>
        /// Requires a terminal id in the session and a series on that terminal; the Value accesses
        /// throw if either is missing.
        /// </summary>
        protected async Task RefreshTerminal()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                _terminal = await _terminalService.FindByIdAsync(_sessionManager.TerminalId!.Value);
                _terminalSeries = await _seriesService.FindByIdAsync(_terminal.SeriesId!.Value);
            });
        }

        protected async Task RefreshLines()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                // Iterates over a copy taken before the first await, so the loop is unaffected if
                // the lines collection changes meanwhile. Lines without a product, such as section
                // lines, are skipped.
                foreach (var documentLine in DocumentModel.DocumentLines.ToList())
                {
                    if (documentLine.Product != null)
                    {
                        documentLine.Product = await _productService.FindByIdAsync(documentLine.Product.Id!.Value, ["UOM", "ProductType", "StockTrackingType"]);
                    }
                }
            });
        }

        protected async Task RefreshSeries()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                var allSeries = await _seriesService.GetAllAsync();
                // Remembers the selected series by Id and clears it before the list is rebuilt. It
                // then reselects the matching new instance, so the bound selection is an item of
                // the new list. A series that is no longer returned leaves the selection null.
                Guid? selectedSeriesId = DocumentModel.Series?.Id;
                DocumentModel.Series = null;
                Series.Clear();
                foreach (var s in allSeries)
                {
                    Series.Add(s);
                }
                if (selectedSeriesId != null)
                {
                    DocumentModel.Series = Series.FirstOrDefault(s => s.Id == selectedSeriesId);
                }
            });
        }

        protected async Task RefreshUOMs()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                var allUoms = await _uomService.GetAllAsync();
                Uoms.Clear();
                foreach (var uom in allUoms)
                {
                    Uoms.Add(uom);
                }
            });
        }

        protected async Task RefreshLocations()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                // Same reselect-by-Id pattern as RefreshSeries, applied to destination locations.
                // Only locations matching the HasStock filter are offered.
                Guid? selectedLocationId = DocumentModel.DestinationLocation?.Id;
                DocumentModel.DestinationLocation = null;
                var allLocations = await _locationService.GetAllAsync(new LocationFilter() { HasStock = true });
                Locations.Clear();
                foreach (var location in allLocations)
                {
                    Locations.Add(location);
                }
                if (selectedLocationId != null)
                {
                    DocumentModel.DestinationLocation = Locations.FirstOrDefault(l => l.Id == selectedLocationId);
                }
            });
        }

        /// <summary>
        /// Finds the mapping flagged IsInitial for the RM type and returns the matching instance
        /// from DocumentStatuses. First throws if no such mapping exists or if its status is not in
        /// the selectable list.
        /// </summary>
        private DocumentStatus GetInitialDocumentStatus()
        {
            var initialDocumentStatusMapping = _documentTypeDocumentStatusMappings
                .First(m => m.DocumentTypeId == _rmDocumentType?.Id && m.IsInitial);
            return DocumentStatuses.First(ds => ds.Id == initialDocumentStatusMapping.DocumentStatusId);
        }

        private void RefreshVisibilities()
        {
            // The finish button shows for any code except closed, canceled, quality_control and
            // finished, including when there is no status. The return button shows only for
            // finished.
            string? statusCode = DocumentModel.DocumentStatus?.Code;
            IsFinishButtonVisible = statusCode != "closed"
                                    && statusCode != "canceled"
                                    && statusCode != "quality_control"
                                    && statusCode != "finished";
            IsReturnButtonVisible = statusCode == "finished";
        }

        /// <summary>
        /// Starts a document dated today, with the RM type, the initial status and the terminal's
        /// series taken from the Series list so it matches a bound item. Handling units and source
        /// documents are cleared because they belong to the previous document.
        /// </summary>
        private void PrepareNewDocument()
        {
            DocumentModel = new DocumentModel()
            {
                Date = DateTime.Today,
                DocumentType = _rmDocumentType,
                DocumentStatus = GetInitialDocumentStatus(),
                Series = Series.FirstOrDefault(s => s.Id == _terminalSeries.Id)
            };
            HandlingUnits.Clear();
            SourceDocuments.Clear();
            IsClosed = false;
            // Subscribed after the initializer, so the values set above do not set HasChanges.
            DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
            RefreshVisibilities();
        }

        private void DuplicateDocument()
        {
            // Makes the copy savable as a new record by clearing the Id on the document and on
            // every line. Allocations are dropped, so the copy carries no lot or pallet
            // assignments. Origin links on the lines, HandlingUnits and SourceDocuments are left
            // as they are.
            var document = DocumentModel.GetDocument();
            document.Id = null;
            foreach (var documentLine in document.DocumentLines ?? new List<DocumentLine>())
            {
                documentLine.Id = null;
                documentLine.DocumentLineAllocations = new List<DocumentLineAllocation>();
            }
            DocumentModel = new DocumentModel(document);
            DocumentModel.Date = DateTime.Today;
            DocumentModel.DocumentStatus = GetInitialDocumentStatus();
            IsClosed = false;
            DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
            RefreshVisibilities();
        }

        /// <summary>
        /// Fetches the document with its header references, lines, products, units and allocations,
        /// including lots and destination handling units. It throws when the document is missing or
        /// its lines were not loaded. Callers rely on this reload after every save or status change
        /// to show stored ids and values.
        /// </summary>
        public async Task LoadDocumentAsync(Guid documentId)
        {
            string[] documentIncludes = ["DocumentType", "DocumentStatus", "DestinationLocation", "OriginLocation", "Supplier",
                            "DocumentLines", "DocumentLines.Product", "DocumentLines.Product.ProductType", "DocumentLines.Product.StockTrackingType",
                            "DocumentLines.UOM",
                            "DocumentLines.DocumentLineAllocations", "DocumentLines.DocumentLineAllocations.Product",
                            "DocumentLines.DocumentLineAllocations.Product.ProductType", "DocumentLines.DocumentLineAllocations.Product.StockTrackingType",
                            "DocumentLines.DocumentLineAllocations.Lot", "DocumentLines.DocumentLineAllocations.DestinationHandlingUnit",
                            "DocumentLines.DocumentLineAllocations.UOM"];
            var document = await _documentService.FindByIdAsync(documentId, documentIncludes);
            if (document == null)
            {
                throw new Exception("Documento não encontrado");
            }
            if (document.DocumentLines == null)
            {
                throw new Exception("Documento sem linhas");
            }
            DocumentModel = new DocumentModel(document);
            // Series and destination location are replaced by the matching items of the bound
            // lists, or null when none match, so the selectors show them.
            DocumentModel.Series = Series.FirstOrDefault(s => s.Id == DocumentModel.SeriesId);
            DocumentModel.DestinationLocation = Locations.FirstOrDefault(l => l.Id == DocumentModel.DestinationLocationId);
            // A status outside the selectable list is appended so the selector can still display
            // it; otherwise the list's own instance is used.
            if (DocumentModel.DocumentStatus != null)
            {
                var documentStatus = DocumentStatuses.FirstOrDefault(ds => ds.Id == DocumentModel.DocumentStatusId);
                if (documentStatus == null)
                {
                    DocumentStatuses.Add(DocumentModel.DocumentStatus);
                }
                else
                {
                    DocumentModel.DocumentStatus = documentStatus;
                }
            }

            // Gathers every destination handling unit that an allocation points to, so the detail
            // dialog can offer them.
            var handlingUnitIds = document.DocumentLines
                .SelectMany(dl => dl.DocumentLineAllocations ?? new List<DocumentLineAllocation>())
                .Where(dla => dla.DestinationHandlingUnitId != null)
                .Select(dla => dla.DestinationHandlingUnitId!.Value)
                .ToList();
            var loadedHandlingUnits = await _handlingUnitService.GetByIdsAsync(handlingUnitIds);
            HandlingUnits.Clear();
            foreach (var handlingUnit in loadedHandlingUnits)
            {
                HandlingUnits.Add(handlingUnit);
            }

            // Distinct origin ids, so each attached document appears once in SourceDocuments and
            // once in SourceDocumentString.
            var sourceDocumentIds = document.DocumentLines
                .Where(dl => dl.OriginDocumentId != null)
                .Select(dl => dl.OriginDocumentId!.Value)
                .Distinct();
            var sourceDocuments = await _documentService.GetByIdsAsync(sourceDocumentIds);
            SourceDocuments.Clear();
            foreach (var sourceDocument in sourceDocuments)
            {
                SourceDocuments.Add(sourceDocument);
            }

            // First throws if the document's status has no mapping for the RM type. A final
            // mapping marks the document as closed.
            var documentStatusMapping = _documentTypeDocumentStatusMappings
                .First(m => m.DocumentTypeId == _rmDocumentType?.Id && m.DocumentStatusId == DocumentModel.DocumentStatusId);
            IsClosed = documentStatusMapping.IsFinal;
            // Subscribed after the assignments above, so loading itself does not set HasChanges.
            DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
            RefreshVisibilities();
        }

        /// <summary>
        /// A supplier change also re-evaluates AttachDocument, which needs a supplier.
        /// </summary>
        private void DocumentModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            HasChanges = true;
            if (e.PropertyName == nameof(DocumentModel.Supplier))
            {
                AttachDocumentCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Handles the product reference cell losing focus. It returns false when no line is
        /// selected, the search is cancelled, or the reference matches no product, and true once
        /// the line has a product.
        /// </summary>
        public async Task<bool> OnReferenceLostFocus()
        {
            if (SelectedLine == null)
            {
                return false;
            }
            // A blank reference opens the product search window instead of doing a lookup.
            if (string.IsNullOrWhiteSpace(SelectedLine.ProductReference))
            {
                var productSearchWindow = new ProductSearchWindow(null, null);
                bool? result = productSearchWindow.ShowDialog();
                if (result != true || productSearchWindow.Result == null)
                {
                    return false;
                }
                await LoadProduct(SelectedLine, productSearchWindow.Result.Id!.Value);
                return true;
            }
            // If the line has no product, a non-blank reference never equals the empty fallback,
            // so it goes on to the lookup below.
            if (SelectedLine.ProductReference == (SelectedLine.Product?.Reference ?? ""))
            {
                return true;
            }
            var product = await _productService.FindByReferenceAsync(SelectedLine.ProductReference);
            if (product == null)
            {
                return false;
            }
            await LoadProduct(SelectedLine, product.Id!.Value);
            return true;
        }

        /// <summary>
        /// Replaces the line's product with a fresh copy that includes UOM, ProductType and
        /// StockTrackingType, and resets the quantity, which is 0 by default.
        /// </summary>
        protected async Task LoadProduct(DocumentLineModel documentLine, Guid productId, double quantity = 0, string vendorLot = "")
        {
            documentLine.Product = await _productService.FindByIdAsync(productId, ["UOM", "ProductType", "StockTrackingType"]);
            documentLine.Quantity = quantity;
        }

        /// <summary>
        /// Always appends a new empty line and selects it, so entry continues on a fresh row.
        /// </summary>
        public async Task<bool> OnEndOfLine()
        {
            await AddLine();
            return true;
        }

        #region Relay Commands
        [RelayCommand(CanExecute = nameof(CanAttachDocument))]
        public async Task AttachDocument()
        {
            // Maps each origin document to the origin line ids already on this document, so the
            // search window knows which lines are already attached.
            Dictionary<Guid, List<Guid>> linkedDocuments = new Dictionary<Guid, List<Guid>>();
            foreach (var line in DocumentModel.DocumentLines)
            {
                if (line.OriginDocumentId != null && line.OriginDocumentLineId != null)
                {
                    if (!linkedDocuments.ContainsKey(line.OriginDocumentId.Value))
                    {
                        linkedDocuments.Add(line.OriginDocumentId.Value, new List<Guid>());
                    }
                    linkedDocuments[line.OriginDocumentId.Value].Add(line.OriginDocumentLineId.Value);
                }
            }
            // The search covers the current series and supplier and receives the lines that are
            // already linked.
            DocumentRFSearchWindow documentSearchWindow = new DocumentRFSearchWindow(DocumentModel.Series.Id.Value, DocumentModel.Supplier.Id.Value, linkedDocuments);
            bool? result = documentSearchWindow.ShowDialog();
            if (!result.HasValue || !result.Value)
            {
                return;
            }
            var selectedDocument = documentSearchWindow.Result;
            if (selectedDocument?.DocumentLines == null)
            {
                return;
            }
            // Keeps the ids of the lines picked in the window, because the document is then
            // reloaded with products, units and allocations and only those picked lines are used.
            var documentLineIds = selectedDocument.DocumentLines.Select(dl => dl.Id).ToList();

            string[] documentLineIncludes = ["DocumentLines.Product", "DocumentLines.Product.ProductType", "DocumentLines.Product.StockTrackingType",
                            "DocumentLines.UOM",
                            "DocumentLines.DocumentLineAllocations", "DocumentLines.DocumentLineAllocations.Lot",
                            "DocumentLines.DocumentLineAllocations.DestinationHandlingUnit", "DocumentLines.DocumentLineAllocations.UOM"];
            selectedDocument = await _documentService.FindByIdAsync(selectedDocument.Id.Value, documentLineIncludes);
            if (selectedDocument?.DocumentLines == null)
            {
                return;
            }
            var selectedDocumentLines = selectedDocument.DocumentLines.Where(dl => documentLineIds.Contains(dl.Id));

            // Lines from one origin are grouped under a "section" line. If there is no section
            // yet, one carrying the origin barcode is appended and new lines follow it at the end.
            // Otherwise new lines go right after the last line from that origin. For example, with
            // [S(A), a1, S(B), b1], more lines from A are inserted at index 2, before S(B).
            DocumentLineModel? sectionDocumentLine = DocumentModel.DocumentLines
                                                        .FirstOrDefault(l => l.OriginDocumentId == selectedDocument.Id
                                                                             && l.LineType == "section");
            int index = DocumentModel.DocumentLines.Count;
            if (sectionDocumentLine == null)
            {
                DocumentModel.DocumentLines.Add(new DocumentLineModel
                {
                    LineType = "section",
                    Description = $"Referente ao documento {selectedDocument.Barcode}",
                    OriginDocumentId = selectedDocument.Id
                });
                index = DocumentModel.DocumentLines.Count;
            }
            else
            {
                var lastOccurredDocumentLine = DocumentModel.DocumentLines.LastOrDefault(l => l.OriginDocumentId == selectedDocument.Id);
                if (lastOccurredDocumentLine != null)
                {
                    index = DocumentModel.DocumentLines.IndexOf(lastOccurredDocumentLine) + 1;
                }
            }

            foreach (var documentLine in selectedDocumentLines)
            {
                // Skips origin lines that are already attached, so attaching the same document
                // again adds only the lines that are still missing.
                if (DocumentModel.DocumentLines.FirstOrDefault(l => l.OriginDocumentLineId == documentLine.Id) == null)
                {
                    // The origin quantity becomes the ordered quantity and the received quantity
                    // starts at 0. The origin number and id are kept as references, and the Id is
                    // cleared so the line is saved as new.
                    documentLine.OrderedQuantity = documentLine.Quantity;
                    documentLine.Quantity = 0;
                    documentLine.OriginDocumentId = selectedDocument.Id;
                    documentLine.OriginDocumentLineNumber = documentLine.LineNumber;
                    documentLine.LineNumber = 0;
                    documentLine.OriginDocumentLineId = documentLine.Id;
                    documentLine.Id = null;
                    DocumentModel.DocumentLines.Insert(index, new DocumentLineModel(documentLine));
                    ++index;
                }
            }
            // Selects the document's last line, which need not be one of the lines just inserted.
            SelectedLine = DocumentModel.DocumentLines.LastOrDefault();
            if (SourceDocuments.FirstOrDefault(d => d.Id == selectedDocument.Id) == null)
            {
                SourceDocuments.Add(selectedDocument);
            }

            await Task.CompletedTask;
        }

        protected bool CanAttachDocument()
        {
            return DocumentModel.Supplier != null;
        }

        [RelayCommand]
        public void LineDetails(DocumentLineModel selectedLineModel)
        {
            if (selectedLineModel == null)
            {
                return;
            }
            // The dialog works on a clone of the line and a copy of the handling-unit list, so
            // cancelling leaves both untouched.
            var selectedLine = selectedLineModel.GetDocumentLine().GetClone();
            var handlingUnits = HandlingUnits.ToList();
            var documentLineDetailDialog = new DocumentLineDetailDialog(_rmDocumentType.OperationType, IsClosed, DocumentModel.Series!, selectedLine, handlingUnits);
            bool? result = documentLineDetailDialog.ShowDialog();
            if (result == null || !result.Value || documentLineDetailDialog.Result == null)
            {
                return;
            }
            // Stops if the line is no longer in the document.
            int lineIndex = DocumentModel.DocumentLines.IndexOf(selectedLineModel);
            if (lineIndex < 0)
            {
                return;
            }
            // Handling units in the copy that HandlingUnits does not contain, such as pallets made
            // in the dialog, are added.
            foreach (var hu in handlingUnits)
            {
                if (!HandlingUnits.Contains(hu))
                {
                    HandlingUnits.Add(hu);
                }
            }
            DocumentLineModel documentLine = new DocumentLineModel(documentLineDetailDialog.Result);
            // The line quantity becomes the sum of the allocation quantities; for example,
            // allocations of 4 and 6 give 10. The line is then replaced at the same position.
            documentLine.Quantity = documentLine.DocumentLineAllocations.Sum(dla => dla.Quantity);
            DocumentModel.DocumentLines.RemoveAt(lineIndex);
            DocumentModel.DocumentLines.Insert(lineIndex, documentLine);
        }

        [RelayCommand]
        public async Task AddLine()
        {
            // A blank line with no product is dropped by Save unless it gets a product or a note
            // or section type.
            DocumentLineModel documentLine = new DocumentLineModel()
            {
            };
            DocumentModel.DocumentLines.Add(documentLine);
            SelectedLine = documentLine;
            await Task.CompletedTask;
        }

        /// <summary>
        /// Puts every allocation without a destination handling unit onto one new pallet.
        /// </summary>
        [RelayCommand]
        public void PackLines()
        {
            var documentLineAllocations = DocumentModel.DocumentLines
                .SelectMany(dl => dl.DocumentLineAllocations)
                .Where(dla => dla.DestinationHandlingUnit == null)
                .ToList();
            if (documentLineAllocations.Count() == 0)
            {
                _messageDialogManager.Show("Não existem items para paletizar",
                                     "Erro Validação", MessageDialogButton.Ok, MessageDialogIcon.Warning);
                return;
            }
            // The counter is one above the highest counter among unsaved pallets (null Id), or 1
            // when there are none. The cast to int? makes Max return null on an empty sequence
            // instead of throwing. For example, unsaved pallets with counters 1 and 3 give counter
            // 4, labelled PAL0004.
            int counter = HandlingUnits
                        .Where(hu => hu.Id == null)
                        .Select(hu => (int?)hu.Counter)
                        .Max()
                        .GetValueOrDefault() + 1;
            var handlingUnit = new HandlingUnit()
            {
                HandlingUnitTypeId = _palletHandlingUnitType.Id,
                Counter = counter,
                LabelCode = $"PAL{counter:D4}",
            };
            HandlingUnits.Add(handlingUnit);
            foreach (var documentLineAllocation in documentLineAllocations)
            {
                documentLineAllocation.DestinationHandlingUnit = handlingUnit;
            }
        }
        /// <summary>
        /// True while at least one allocation has no destination handling unit.
        /// </summary>
        private bool CanPackLines()
        {
            if (!DocumentModel.DocumentLines.SelectMany(dl => dl.DocumentLineAllocations)
                            .Where(dla => dla.DestinationHandlingUnit == null)
                            .Any())
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Removes the selected line and keeps the section groups consistent, then selects the line
        /// now at the same position, or the new last line.
        /// </summary>
        [RelayCommand(CanExecute = nameof(CanRemoveLine))]
        public void RemoveLine()
        {
            if (SelectedLine == null)
            {
                return;
            }
            // The index, type and origin are captured before removal because they are needed
            // afterwards.
            int selectedLineIndex = DocumentModel.DocumentLines.IndexOf(SelectedLine);
            string lineType = SelectedLine.LineType;
            Guid? originDocumentId = SelectedLine.OriginDocumentId;
            DocumentModel.DocumentLines.Remove(SelectedLine);
            if (DocumentModel.DocumentLines.Count == 0)
            {
                SelectedLine = null;
                return;
            }
            if (originDocumentId != null)
            {
                // Removing a section line removes every line from that origin and drops the origin
                // from SourceDocuments.
                if (lineType == "section")
                {
                    foreach (var documentLine in DocumentModel.DocumentLines
                        .Where(l => l.OriginDocumentId == originDocumentId).ToList())
                    {
                        DocumentModel.DocumentLines.Remove(documentLine);
                    }
                    Document? sourceDocument = SourceDocuments.FirstOrDefault(d => d.Id == originDocumentId);
                    if (sourceDocument != null)
                    {
                        SourceDocuments.Remove(sourceDocument);
                    }
                }
                else if (DocumentModel.DocumentLines.FirstOrDefault(l => l.LineType == "section" && l.OriginDocumentId == originDocumentId) != null
                          && !DocumentModel.DocumentLines.Any(l => l.OriginDocumentId == originDocumentId && l.LineType != "section"))
                {
                    foreach (DocumentLineModel documentLine in DocumentModel.DocumentLines
                        .Where(l => l.OriginDocumentId == originDocumentId).ToList())
                    {
                        DocumentModel.DocumentLines.Remove(documentLine);
                    }
                    Document? sourceDocument = SourceDocuments.FirstOrDefault(d => d.Id == originDocumentId);
                    if (sourceDocument != null)
                    {
                        SourceDocuments.Remove(sourceDocument);
                    }
                }
            }
            if (DocumentModel.DocumentLines.Count == 0)
            {
                SelectedLine = null;
                return;
            }
            // Clamps to the end of the list; in the example above, min(1, 0) selects index 0.
            int lineIndex = int.Min(selectedLineIndex, DocumentModel.DocumentLines.Count - 1);
            SelectedLine = DocumentModel.DocumentLines[lineIndex];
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
        #endregion 

        #region Document Save Commands
        [RelayCommand]
        public void Cancel()
        {
            RequestClose?.Invoke();
        }

        /// <summary>
        /// Shows the validator's reason as a warning and returns false when the document is
        /// invalid.
        /// </summary>
        protected bool Validate(Document document)
        {
            var validationResult = _documentValidator.Validate(document);
            if (!validationResult.IsValid)
            {
                _messageDialogManager.Show(validationResult.Reason,
                                         "Erro Validação", MessageDialogButton.Ok, MessageDialogIcon.Warning);

                return false;
            }

            return true;
        }

        [RelayCommand(CanExecute = nameof(CanSave))]
        public async Task<bool> Save()
        {
            if (!CanSave())
            {
                return false;
            }
            // Every allocation takes the header's destination location before conversion.
            foreach (var dl in DocumentModel.DocumentLines)
            {
                foreach (var dla in dl.DocumentLineAllocations)
                {
                    dla.DestinationLocation = DocumentModel.DestinationLocation;
                }
            }
            var document = DocumentModel.GetDocument();
            // Drops lines that are neither note nor section and have no product, so blank grid
            // rows are not saved.
            document.DocumentLines = document.DocumentLines.Where(dl => dl.LineType == "note" || dl.LineType == "section" || dl.Product != null)
                                                           .ToList();
            if (!Validate(document))
            {
                return false;
            }
            // When finishing, asks for confirmation if any line's ordered quantity exceeds its
            // allocated total, for example ordered 10 with allocations of 4 and 3.
            if (document.DocumentStatus.Code == "finished")
            {
                if (document.DocumentLines.Any(dl => dl.OrderedQuantity > (dl.DocumentLineAllocations ?? []).Sum(dla => dla.Quantity)))
                {
                    if (_messageDialogManager.Show("Existem linha não satisfeitas\n Tem a certeza que quer fechar o documento?",
                                                    "Confirmação", MessageDialogButton.OkCancel, MessageDialogIcon.Question) == MessageDialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }
            // Chosen before saving, while a null Id still marks a new record.
            string message = document.Id == null ? "Registo Criado!" : "Registo Atualizado!";
            try
            {
                document = await _documentService.SaveDocumentAsync(document);
                // Reloads the stored document so the screen shows saved ids, statuses and values.
                await LoadDocumentAsync(document.Id!.Value);
                _messageDialogManager.Show(message,
                                         "Successo", MessageDialogButton.Ok, MessageDialogIcon.Information);

                return true;
            }
            catch (Exception ex)
            {
                // Walks the whole InnerException chain, one message per line.
                StringBuilder sb = new StringBuilder();
                while (ex != null)
                {
                    sb.AppendLine(ex.Message);
                    ex = ex.InnerException;
                }
                _messageDialogManager.Show("Erro: " + sb.ToString(),
                                         "Erro", MessageDialogButton.Ok, MessageDialogIcon.Warning);
                return false;
            }
        }
        protected bool CanSave()
        {
            return true;
        }

        [RelayCommand]
        public async Task SaveAndQualityControl()
        {
            if (!await Save())
            {
                return;
            }
            try
            {
                await _documentService.SetDocumentStatusAsync(DocumentModel.Id!.Value, "quality_control");
                await LoadDocumentAsync(DocumentModel.Id.Value);
            }
            catch (Exception ex)
            {
                _messageDialogManager.Show($"Erro ao passar o documento a controlo de qualidade: {ex.Message}",
                                         "Controlo de Qualidade",
                                         MessageDialogButton.Ok, MessageDialogIcon.Warning);
            }
        }

        [RelayCommand]
        public async Task SaveAndFinish()
        {
            // Sets the status to finished before saving so Save runs the finish check, and
            // restores the old status when saving fails or is declined. First throws if finished
            // is not a selectable status.
            var finishedDocumentStatus = DocumentStatuses.First(ds => ds.Code == "finished");
            var oldStatus = DocumentModel.DocumentStatus;
            DocumentModel.DocumentStatus = finishedDocumentStatus;
            if (!await Save())
            {
                DocumentModel.DocumentStatus = oldStatus;
            }
        }
        #endregion 

        #region API Save Commands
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
        /// Only a stored document can be duplicated.
        /// </summary>
        protected bool CanDuplicate() => DocumentModel.Id != null;

        [RelayCommand(CanExecute = nameof(CanDelete))]
        private async Task Delete()
        {
            if (DocumentModel.Id == null)
            {
                return;
            }
            var result = _messageDialogManager.Show("Tem a certeza que quer cancelar este documento?",
                                                "Confirmação", MessageDialogButton.YesNo, MessageDialogIcon.Question);
            if (result != MessageDialogResult.Yes)
            {
                return;
            }
            try
            {
                await _documentService.SetDocumentStatusAsync(DocumentModel.Id.Value, "canceled");
                await LoadDocumentAsync(DocumentModel.Id.Value);
            }
            catch (Exception ex)
            {
                _messageDialogManager.Show($"Erro ao cancelar documento: {ex.Message}",
                                         "Cancelar Documento",
                                         MessageDialogButton.Ok, MessageDialogIcon.Warning);
            }
        }
        /// <summary>
        /// Available only for a stored document that is not already canceled.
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
            if (_rmDocumentType == null || DocumentModel.Series == null)
            {
                return;
            }
            var first = await _documentService.GetFirstAsync(_rmDocumentType.Id.Value, DocumentModel.Series.Id.Value);
            if (first == null || first.Id == DocumentModel.Id)
            {
                return;
            }
            await LoadDocumentAsync(first.Id.Value);
        }

        [RelayCommand]
        private async Task Next()
        {
            if (DocumentModel.Id == null)
            {
                return;
            }
            if (_rmDocumentType == null || DocumentModel.Series == null)
            {
                return;
            }
            var next = await _documentService.GetNextAsync(_rmDocumentType.Id.Value, DocumentModel.Series.Id.Value, DocumentModel.Id.Value);
            if (next == null || next.Id == DocumentModel.Id)
            {
                return;
            }
            await LoadDocumentAsync(next.Id.Value);
        }

        [RelayCommand]
        private async Task Previous()
        {
            if (DocumentModel.Id == null)
            {
                return;
            }
            if (_rmDocumentType == null || DocumentModel.Series == null)
            {
                return;
            }
            var previous = await _documentService.GetPreviousAsync(_rmDocumentType.Id.Value, DocumentModel.Series.Id.Value, DocumentModel.Id.Value);
            if (previous == null || previous.Id == DocumentModel.Id)
            {
                return;
            }
            await LoadDocumentAsync(previous.Id.Value);
        }

        [RelayCommand]
        private async Task Last()
        {
            if (_rmDocumentType == null || DocumentModel.Series == null)
            {
                return;
            }
            var last = await _documentService.GetLastAsync(_rmDocumentType.Id.Value, DocumentModel.Series.Id.Value);
            if (last == null || last.Id == DocumentModel.Id)
            {
                return;
            }
            await LoadDocumentAsync(last.Id.Value);
        }

        [RelayCommand]
        private async Task Return()
        {
            if (_rmDocumentType == null || DocumentModel.Series == null)
            {
                return;
            }
            if (IsClosed == false)
            {
                return;
            }
            var documentDialog = new DocumentRMReturnDialog(DocumentModel.GetDocument());
            documentDialog.Owner = Window;
            documentDialog.ShowDialog();
            await Task.CompletedTask;
        }
        #endregion 
    }
}
