/*
 * Drives an edit screen for documents whose type has the code "EC". The constructor resolves its
 * services and subscribes to product updates. It then starts initialization without awaiting it.
 * Initialization loads the reference data (type, status mappings, selectable statuses, terminal
 * series, all series and units) and then either prepares a blank document or loads a stored one.
 * Edits to the current DocumentModel set HasChanges, which enables Save. Line editing, save,
 * duplicate, cancellation and first/next/previous/last navigation within the same type and series
 * all end by replacing DocumentModel through PrepareNewDocument, DuplicateDocument or
 * LoadDocumentAsync.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Backoffice.UI.Views;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Models;
using Shared.Client.Wpf.Helper;
using Shared.Common.Validators;
using Shared.Data.Entities;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using Shared.DI.Infrastructure;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Shared.Client.Enums;
using System.Text;

namespace Backoffice.UI.ViewModels
{
    public partial class DocumentECDetailVM : ObservableValidator
    {
        /// <summary>
        /// Services are resolved once in the constructor through ServiceLocator.
        /// </summary>
        private readonly IEntityEventStore _entityEventStore;
        private readonly SessionManager _sessionManager;
        private readonly IDocumentService _documentService;
        private readonly IDocumentStatusService _documentStatusService;
        private readonly IDocumentTypeService _documentTypeService;
        private readonly IDocumentTypeDocumentStatusMappingService _documentTypeDocumentStatusMappingService;
        private readonly IMessageDialogManager _messageDialogManager;
        private readonly IProductService _productService;
        private readonly IUOMService _uomService;
        private readonly ISeriesService _seriesService;
        private readonly ITerminalService _terminalService;
        /// <summary>
        /// Checks a Document before Save sends it to the service; Validate reports the failure
        /// reason in a dialog.
        /// </summary>
        private readonly Shared.Common.Validators.DocumentValidator _documentValidator = new();

        /// <summary>
        /// Stays null until RefreshData finds the type with code "EC". The title and the navigation
        /// commands check for null so they can run before that.
        /// </summary>
        private DocumentType _ecDocumentType = default!;
        /// <summary>
        /// Holds mappings for every document type. GetInitialDocumentStatus and LoadDocumentAsync
        /// filter them by _ecDocumentType.Id.
        /// </summary>
        private List<DocumentTypeDocumentStatusMapping> _documentTypeDocumentStatusMappings = new();
        /// <summary>
        /// RefreshTerminal fills this with the session's terminal and its series; new documents
        /// default to that series.
        /// </summary>
        private Terminal _terminal = default!;
        private Series _terminalSeries = default!;

        // observable properties

        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(DuplicateCommand))]
        [NotifyCanExecuteChangedFor(nameof(DeleteCommand))]
        [NotifyPropertyChangedFor(nameof(IsEditMode))]
        [NotifyPropertyChangedFor(nameof(DocumentTitle))]
        [NotifyPropertyChangedFor(nameof(DocumentTitleColor))]
        public partial DocumentModel DocumentModel { get; set; } = new();

        /// <summary>
        /// True once the document has been stored and has an Id. It is re-announced whenever
        /// DocumentModel is replaced.
        /// </summary>
        public bool IsEditMode => DocumentModel.Id != null;

        /// <summary>
        /// Holds the statuses the user can pick for this type, in mapping SortOrder.
        /// LoadDocumentAsync may append a non-selectable status so a loaded document's status can
        /// still be shown.
        /// </summary>
        [ObservableProperty]
        public partial ObservableCollection<DocumentStatus> DocumentStatuses { get; set; } = new();

        [ObservableProperty]
        public partial ObservableCollection<UOM> Uoms { get; set; } = new();

        [ObservableProperty]
        public partial ObservableCollection<Series> Series { get; set; } = new();

        /// <summary>
        /// A change here re-evaluates RemoveLine's CanExecute.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(RemoveLineCommand))]
        public partial DocumentLineModel? SelectedLine { get; set; } = null;

        /// <summary>
        /// Set from the IsFinal flag of the loaded document's status mapping; new and duplicated
        /// documents start open.
        /// </summary>
        [ObservableProperty]
        public partial bool IsClosed { get; set; } = false;

        /// <summary>
        /// Gates SaveCommand. DocumentModel_PropertyChanged sets it, and preparing, duplicating or
        /// loading a document sets it again at the end.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
        public partial bool HasChanges { get; set; } = false;



        // strings
        public string DocumentTitle
        {
            // A stored document shows the type description and its barcode; a new one shows
            // "Criar" and the description. The ?. yields an empty description while the type is
            // still loading.
            get
            {
                if (DocumentModel.Id != null)
                {
                    return $"{_ecDocumentType?.Description} {DocumentModel.Barcode}";
                }
                else
                {
                    return $"Criar {_ecDocumentType?.Description}";
                }
            }
        }

        /// <summary>
        /// A hex colour string that is only reset to black. Bindings re-read it when DocumentModel
        /// changes, because that property notifies for it.
        /// </summary>
        public string DocumentTitleColor { get; set; } = "#000000";


        // events
        public event Action? RequestClose;


        // constructor
        public DocumentECDetailVM(Guid? documentId = null)
        {
            // Every dependency is taken from the service locator, so these services must be
            // registered before this view model is created.
            _entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
            _sessionManager = ServiceLocator.GetRequiredService<SessionManager>();
            _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
            _documentStatusService = ServiceLocator.GetRequiredService<IDocumentStatusService>();
            _documentTypeDocumentStatusMappingService = ServiceLocator.GetRequiredService<IDocumentTypeDocumentStatusMappingService>();
            _documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
            _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
            _productService = ServiceLocator.GetRequiredService<IProductService>();
            _uomService = ServiceLocator.GetRequiredService<IUOMService>();
            _seriesService = ServiceLocator.GetRequiredService<ISeriesService>();
            _terminalService = ServiceLocator.GetRequiredService<ITerminalService>();

            // When any Product is updated, the products on the current lines are re-fetched; the
            // returned task is discarded so the handler returns at once.
            _entityEventStore.RegisterHandler<EntityUpdatedEvent<Product>>(evt =>
            {
                _ = RefreshLines();
            });

            // Not awaited, so the constructor returns before any data is loaded. InitializeAsync
            // handles its own errors.
            _ = InitializeAsync(documentId);
        }


        // METHODS
        #region Load and Init Methods

        protected async Task InitializeAsync(Guid? documentId)
        {
            // Reference data must be loaded first, because PrepareNewDocument and
            // LoadDocumentAsync look up statuses, mappings and series. Any failure shows the
            // message and raises RequestClose.
            try
            {
                await RefreshData();

                if (documentId == null)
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
                _messageDialogManager.Show(ex.Message, "Erro interno", MessageDialogButton.Ok, MessageDialogIcon.Error);
                RequestClose?.Invoke();
            }
        }


        /// <summary>
        /// Loads reference data in dependency order. The type comes first because the status and
        /// mapping lookups need its Id. Series and units do not depend on each other, so they load
        /// in parallel.
        /// </summary>
        protected async Task RefreshData()
        {
            // load document type
            List<DocumentType> types = await _documentTypeService.GetAllAsync(null, false);
            // First throws when no type has code "EC"; InitializeAsync catches that.
            _ecDocumentType = types.First(t => t.Code == "EC");

            // load document type document status mappings
            _documentTypeDocumentStatusMappings = await _documentTypeDocumentStatusMappingService.GetAllAsync(null, false);

            await RefreshDocumentStatuses();
            await RefreshTerminal();

            // load series and uoms
            await Task.WhenAll(
                RefreshSeries(),
                RefreshUOMs()
            );

        }

        protected async Task RefreshDocumentStatuses()
        {
            // Runs on the UI thread because it clears and refills a collection bound to the view.
            // Refilling keeps the same collection instance.
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                // Mappings arrive with their DocumentStatus included. They are sorted, then
                // dropped when unselectable or lacking a status. Example: sort orders 2
                // (selectable), 1 (not selectable), 3 (selectable) give the statuses for 2 and
                // then 3.
                List<DocumentStatus> statuses = (await _documentTypeDocumentStatusMappingService
                    .GetByDocumentTypeIdAsync(_ecDocumentType.Id!.Value, new string[] { "DocumentStatus" }))
                .OrderBy(dsm => dsm.SortOrder)
                .Where(dsm => dsm.DocumentStatus != null && dsm.CanBeSelected)
                .Select(dsm => dsm.DocumentStatus!)
                .ToList();

                DocumentStatuses.Clear();
                foreach (DocumentStatus status in statuses)
                {
                    DocumentStatuses.Add(status);
                }
            });
        }


        protected async Task RefreshTerminal()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                // .Value throws if the session has no terminal Id, and the next line throws if the
                // terminal has no SeriesId.
                _terminal = await _terminalService.FindByIdAsync(_sessionManager.TerminalId!.Value, null);

                _terminalSeries = await _seriesService.FindByIdAsync(_terminal.SeriesId!.Value, null);
            });
        }


        protected async Task RefreshLines()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                // Iterates a snapshot copy of the lines. Lines without a product are skipped, and
                // each product is reloaded with its UOM and ProductType.
                foreach (DocumentLineModel documentLine in DocumentModel.DocumentLines.ToList())
                {
                    if (documentLine.Product == null)
                        continue;

                    documentLine.Product = await _productService.FindByIdAsync(documentLine.Product.Id!.Value, new string[] { nameof(Product.UOM), nameof(Product.ProductType) });
                }
            });
        }


        protected async Task RefreshUOMs()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                List<UOM> allUoms = await _uomService.GetAllAsync(null, false);
                Uoms.Clear();
                foreach (var uom in allUoms)
                {
                    Uoms.Add(uom);
                }
            });
        }


        protected async Task RefreshSeries()
        {
            await UIThreadHelper.RunOnUIThreadAsync(async () =>
            {
                List<Series> allSeries = await _seriesService.GetAllAsync(null, false);
                // Remembers the selected series by Id before the list is rebuilt. It then selects
                // the matching new instance, or leaves the selection null when no series matches.
                var selectedSeriesId = DocumentModel.Series?.Id;
                DocumentModel.Series = null;

                Series.Clear();
                foreach (Series series in allSeries)
                {
                    Series.Add(series);
                }

                if (selectedSeriesId != null)
                {
                    DocumentModel.Series = Series.FirstOrDefault(s => s.Id == selectedSeriesId);
                }
            });
        }

        #endregion

        // ######################
        // # Document Detail 
        // ######################
        #region Document Detail
        private DocumentStatus GetInitialDocumentStatus()
        {
            // Finds this type's mapping flagged IsInitial. Either First throws if there is no such
            // mapping or if its status is not among the selectable DocumentStatuses.
            DocumentTypeDocumentStatusMapping initialDocumentStatusMapping = _documentTypeDocumentStatusMappings.First(
                m => m.DocumentTypeId == _ecDocumentType?.Id && m.IsInitial);
            return DocumentStatuses.First(ds => ds.Id == initialDocumentStatusMapping.DocumentStatusId);
        }


        private void PrepareNewDocument()
        {
            // Series is matched by Id against the loaded list, so it stays null if the terminal's
            // series is absent from it.
            DocumentModel = new DocumentModel
            {
                Date = DateTime.Today,
                DocumentType = _ecDocumentType,
                DocumentStatus = GetInitialDocumentStatus(),
                Series = Series.FirstOrDefault(s => s.Id == _terminalSeries.Id)
            };

            IsClosed = false;
            RefreshDocumentTitleColor();
            // The handler is attached after the initial values are set, so they do not count as
            // edits.
            DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
            HasChanges = false;
        }


        private void DuplicateDocument()
        {
            // GetDocument produces an entity copy; clearing Id makes the next save create a new
            // document.
            Document document = DocumentModel.GetDocument();
            document.Id = null;

            foreach (DocumentLine documentLine in document.DocumentLines ?? [])
            {
                // Lines and allocations belong to the source document, so the copy's lines are
                // saved as new ones and start with no allocations.
                documentLine.Id = null;
                documentLine.DocumentLineAllocations = [];
            }

            // Keeps the copied fields and lines but resets the date to today and the status to the
            // initial one.
            DocumentModel = new DocumentModel(document)
            {
                Date = DateTime.Today,
                DocumentStatus = GetInitialDocumentStatus()
            };

            IsClosed = false;
            DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
            // The copy is not stored yet, so it can be saved without a further edit.
            HasChanges = true;
        }


        public async Task LoadDocumentAsync(Guid documentId)
        {
            // Loads the type, status, customer and lines, and for each line its product, the
            // product's type and the line UOM.
            string[] includesArray = new string[] { nameof(Document.DocumentType), nameof(Document.DocumentStatus), nameof(Document.Customer), nameof(Document.DocumentLines), nameof(Document.DocumentLines) + "." + nameof(DocumentLine.Product), nameof(Document.DocumentLines) + "." + nameof(DocumentLine.Product) + "." + nameof(Product.ProductType), nameof(Document.DocumentLines) + "." + nameof(DocumentLine.UOM) };
            Document? document = await _documentService.FindByIdAsync(documentId, includesArray);

            if (document == null)
            {
                // These exceptions propagate to whichever caller started the load.
                throw new Exception("Documento não encontrado");
            }

            if (document.DocumentLines == null)
            {
                throw new Exception("Documento sem linhas");
            }

            DocumentModel = new DocumentModel(document);

            // Swaps in the matching instance from DocumentStatuses so the status selector can bind
            // to it. A status missing from the list, such as one that cannot be selected, is
            // appended instead.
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
            // Resolved by SeriesId against the loaded list; null if no series matches.
            DocumentModel.Series = Series.FirstOrDefault(s => s.Id == DocumentModel.SeriesId);

            // First throws if this type and status have no mapping. IsFinal decides whether the
            // document is shown as closed.
            DocumentTypeDocumentStatusMapping? mapping = _documentTypeDocumentStatusMappings.First(
                m => m.DocumentTypeId == _ecDocumentType?.Id && m.DocumentStatusId == DocumentModel.DocumentStatusId);
            IsClosed = mapping.IsFinal;

            // The handler is attached only after all the assignments above, so loading does not
            // mark the document as changed.
            DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
            HasChanges = false;
        }

        private void DocumentModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Any property change on the current model marks it dirty and, through HasChanges,
            // re-evaluates SaveCommand.
            HasChanges = true;
        }

        private void RefreshDocumentTitleColor()
        {
            // New documents and those without a status get black; otherwise the current colour is
            // left unchanged.
            if (DocumentModel.Id == null || DocumentModel.DocumentStatus == null)
            {
                DocumentTitleColor = "#000000";
                return;
            }
        }

        #endregion

        // ######################
        // # Document Lines
        // ######################
        #region Document Lines
        public async Task<bool> OnReferenceLostFocus()
        {
            // Returns false when no line is selected, the search is cancelled or the reference is
            // unknown. Returns true when a product was loaded or the reference is unchanged.
            if (SelectedLine == null)
            {
                return false;
            }

            // handle no reference
            if (string.IsNullOrWhiteSpace(SelectedLine.ProductReference))
            {
                // A blank reference opens the modal product search. Only an OK result with a
                // chosen product proceeds.
                ProductSearchWindow productSearchWindow = new(null, null);
                bool? resultOk = productSearchWindow.ShowDialog();
                if (resultOk == null || resultOk == false || productSearchWindow.Result == null)
                {
                    return false;
                }
                await LoadProduct(SelectedLine, productSearchWindow.Result.Id!.Value);
                return true;
            }

            // handle reference didn't change
            if (SelectedLine.ProductReference == (SelectedLine.Product?.Reference ?? ""))
            {
                return true;
            }

            // handle reference changed
            Product? product = await _productService.FindByReferenceAsync(SelectedLine.ProductReference!);
            if (product == null)
            {
                return false;
            }

            await LoadProduct(SelectedLine, product.Id!.Value);
            return true;
        }


        protected async Task LoadProduct(DocumentLineModel documentLine, Guid productId)
        {
            string[] includesArray = new string[] { nameof(Product.UOM), nameof(Product.ProductType) };
            // A null result clears the line's product.
            Product? product = await _productService.FindByIdAsync(productId, includesArray);
            documentLine.Product = product;
        }


        public async Task<bool> OnEndOfLine()
        {
            // Pressing past the last line appends a new empty line; the method reports success in
            // every case.
            await AddLine();
            return true;
        }

        [RelayCommand]
        public async Task AddLine()
        {
            // The new line is empty and becomes the selection, so focus can move to it.
            DocumentLineModel line = new();

            DocumentModel.DocumentLines.Add(line);
            SelectedLine = line;

            await Task.CompletedTask;
        }


        [RelayCommand(CanExecute = nameof(CanRemoveLine))]
        public async Task RemoveLine()
        {
            if (SelectedLine == null)
            {
                return;
            }

            // The index is captured before removal so the selection moves to the line that took
            // its place, or to the new last line. Example: with 3 lines, removing index 2 gives
            // min(2, 1) = 1; removing index 0 selects the former second line.
            int index = DocumentModel.DocumentLines.IndexOf(SelectedLine);

            DocumentModel.DocumentLines.Remove(SelectedLine);

            // With no lines left, the selection is cleared.
            if (DocumentModel.DocumentLines.Count == 0)
            {
                SelectedLine = null;
                return;
            }

            int newIndex = int.Min(index, DocumentModel.DocumentLines.Count - 1);
            SelectedLine = DocumentModel.DocumentLines[newIndex];
            await Task.CompletedTask;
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

        #region Commands
        [RelayCommand]
        public void Cancel()
        {
            RequestClose?.Invoke();
        }

        protected bool Validate(Document document)
        {
            // On failure the validator's Reason is shown and false stops the save.
            var result = _documentValidator.Validate(document);
            if (!result.IsValid)
            {
                _messageDialogManager.Show(
                    result.Reason,
                    "Erro Validação",
                    MessageDialogButton.Ok,
                    MessageDialogIcon.Stop
                );
                return false;
            }

            return true;
        }

        [RelayCommand(CanExecute = nameof(CanSave))]
        public async Task Save()
        {
            Document document = DocumentModel.GetDocument();

            // Lines without a product, such as an empty trailing line, are left out of validation
            // and out of the save.
            document.DocumentLines = document.DocumentLines.Where(dl => dl.Product != null).ToList();

            if (!Validate(document))
            {
                return;
            }

            // Chosen before saving, because the save assigns the Id that tells creation from
            // update.
            string updatedMessage = document.Id == null ? "Registo Criado!" : "Registo Atualizado!";

            try
            {
                document = await _documentService.SaveDocumentAsync(document);
                // Reloading replaces the model with the stored state, which also resets HasChanges
                // and IsClosed.
                await LoadDocumentAsync(document.Id!.Value);
                _messageDialogManager.Show(updatedMessage, "Successo", MessageDialogButton.Ok, MessageDialogIcon.Information);
            }
            catch (Exception ex)
            {
                StringBuilder sb = new();

                // Walks the inner-exception chain, putting each message on its own line.
                while (ex != null)
                {
                    sb.AppendLine(ex.Message);
                    ex = ex.InnerException!;
                }

                _messageDialogManager.Show($"Erro: {sb?.ToString()}", "Erro", MessageDialogButton.Ok, MessageDialogIcon.Stop);
            }
        }

        protected bool CanSave()
        {
            return HasChanges;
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
        /// Only stored documents can be duplicated; re-evaluated whenever DocumentModel is
        /// replaced.
        /// </summary>
        protected bool CanDuplicate() => DocumentModel.Id != null;


        [RelayCommand(CanExecute = nameof(CanDelete))]
        private async Task Delete()
        {
            // Despite its name, this cancels the document by setting its status to "canceled"
            // after a confirmation. Only a Yes answer proceeds.
            if (DocumentModel.Id == null)
            {
                return;
            }

            var result = _messageDialogManager.Show("Tem a certeza que quer cancelar este documento?", "Confirmação", MessageDialogButton.YesNoCancel, MessageDialogIcon.Warning);
            if (result != MessageDialogResult.Yes)
            {
                return;
            }

            try
            {
                await _documentService.SetDocumentStatusAsync(DocumentModel.Id.Value, "canceled");
                // Reloading shows the new status and IsClosed. It also replaces the model, which
                // re-evaluates CanDelete.
                await LoadDocumentAsync(DocumentModel.Id.Value);
            }
            catch (Exception ex)
            {
                _messageDialogManager.Show($"Erro ao cancelar documento: {ex.Message}", "Cancelar Documento", MessageDialogButton.Ok, MessageDialogIcon.Stop);
            }
        }

        /// <summary>
        /// Deletion is offered only for stored documents that are not already canceled.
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
            // Needs the type and a selected series. The service returns the first document of that
            // pair, and nothing happens if that is the current one.
            if (_ecDocumentType == null || DocumentModel.Series == null)
            {
                return;
            }

            Document? document = await _documentService.GetFirstAsync(_ecDocumentType.Id!.Value, DocumentModel.Series.Id!.Value);

            if (document == null || document.Id == DocumentModel.Id)
            {
                return;
            }

            await LoadDocumentAsync(document.Id!.Value);
        }


        [RelayCommand]
        private async Task Next()
        {
            // Next and Previous also need a stored document, because its Id is the reference point
            // for the service.
            if (DocumentModel.Id == null || _ecDocumentType == null || DocumentModel.Series == null)
            {
                return;
            }

            Document? document = await _documentService.GetNextAsync(_ecDocumentType.Id!.Value, DocumentModel.Series.Id!.Value, DocumentModel.Id.Value);

            if (document == null || document.Id == DocumentModel.Id)
            {
                return;
            }

            await LoadDocumentAsync(document.Id!.Value);
        }


        [RelayCommand]
        private async Task Previous()
        {
            // Same rules as Next, moving backwards within the same type and series.
            if (DocumentModel.Id == null || _ecDocumentType == null || DocumentModel.Series == null)
            {
                return;
            }

            Document? document = await _documentService.GetPreviousAsync(_ecDocumentType.Id!.Value, DocumentModel.Series.Id!.Value, DocumentModel.Id.Value);

            if (document == null || document.Id == DocumentModel.Id)
            {
                return;
            }

            await LoadDocumentAsync(document.Id!.Value);
        }


        [RelayCommand]
        private async Task Last()
        {
            // Same rules as First, loading the last document of the type and series unless it is
            // already shown.
            if (_ecDocumentType == null || DocumentModel.Series == null)
            {
                return;
            }

            Document? document = await _documentService.GetLastAsync(_ecDocumentType.Id!.Value, DocumentModel.Series.Id!.Value);

            if (document == null || document.Id == DocumentModel.Id)
            {
                return;
            }

            await LoadDocumentAsync(document.Id!.Value);
        }

        #endregion
    }
}
