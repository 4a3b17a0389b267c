/*
 * Drives a detail screen for documents of the document type whose code is "RF": it creates, loads,
 * duplicates, edits, saves, cancels and browses them. The constructor resolves services and starts
 * an initialization that is not awaited. That initialization loads the RF type, the status
 * mappings, the selectable statuses, the session terminal, the series and the units of measure,
 * then prepares a blank document or loads an existing one. Each new or loaded DocumentModel has
 * its PropertyChanged hooked to set HasChanges, which in turn enables Save. Saving and cancelling
 * both reload the document from the service, so the reload resets the edit state, the closed flag
 * and the status.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Text;
using Backoffice.UI.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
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

namespace Backoffice.UI.ViewModels;

public partial class DocumentRFDetailVM : ObservableValidator
{
    private readonly Shared.Common.Validators.DocumentValidator _documentValidator = new ();

    /// <summary>
    /// Replacing the model object raises change notifications for IsEditMode and DocumentTitle and
    /// re-evaluates Duplicate, Delete and AddLine. This happens on each load, new or duplicate, but
    /// not when a property inside the same model changes.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsEditMode))]
    [NotifyPropertyChangedFor(nameof(DocumentTitle))]
    [NotifyCanExecuteChangedFor(nameof(DuplicateCommand))]
    [NotifyCanExecuteChangedFor(nameof(DeleteCommand))]
    [NotifyCanExecuteChangedFor(nameof(AddLineCommand))]
    private DocumentModel documentModel = new();

    /// <summary>
    /// An Id is only present on a model built from a stored document; new and duplicated models
    /// have none.
    /// </summary>
    public bool IsEditMode => DocumentModel.Id != null;

    [ObservableProperty]
    private ObservableCollection<DocumentStatus> documentStatuses = [];

    [ObservableProperty]
    public List<Location> locations = [];

    [ObservableProperty]
    public ObservableCollection<UOM> uoms = [];

    [ObservableProperty]
    public ObservableCollection<Series> series = [];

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
    /// Set by RefreshData and read by the status, navigation and title logic, so those depend on
    /// RefreshData having run first.
    /// </summary>
    private DocumentType _rfDocumentType;
    private List<DocumentTypeDocumentStatusMapping> _documentTypeDocumentStatusMappings = [];
    private Terminal? _terminal;
    private Series? _terminalSeries;
    /// <summary>
    /// Before the RF type is loaded, the description concatenates as empty, so a new document shows
    /// just "Criar ". The binding refreshes when DocumentModel is replaced, which happens after the
    /// type is loaded.
    /// </summary>
    public string DocumentTitle => DocumentModel.Id.HasValue 
        ? _rfDocumentType?.Description + " " + DocumentModel.Barcode
        : "Criar " + _rfDocumentType?.Description;

    /// <summary>
    /// Changing the selection re-evaluates RemoveLine, because CanRemoveLine only checks that a
    /// line is selected.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RemoveLineCommand))]
    public DocumentLineModel selectedLine;

    [ObservableProperty]
    private bool isClosed = false;

    /// <summary>
    /// Changing this flag re-evaluates Save, because CanSave returns this flag directly.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private bool hasChanges = false;

    public DocumentRFDetailVM(Guid? documentId = null)
    {
        // Get Services
        _entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
        _sessionManager = ServiceLocator.GetRequiredService<SessionManager>();
        _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
        _documentStatusService = ServiceLocator.GetRequiredService<IDocumentStatusService>();
        _documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
        _documentTypeDocumentStatusMappingService = ServiceLocator.GetRequiredService<IDocumentTypeDocumentStatusMappingService>();
        _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
        _productService = ServiceLocator.GetRequiredService<IProductService>();
        _uomService = ServiceLocator.GetRequiredService<IUOMService>();
        _seriesService = ServiceLocator.GetRequiredService<ISeriesService>();
        _terminalService = ServiceLocator.GetRequiredService<ITerminalService>();

        // Subscribe to events.
        _entityEventStore.RegisterHandler<EntityUpdatedEvent<Product>>(_ => RefreshLines());

        // Not awaited, so the constructor returns with an empty default DocumentModel that is
        // replaced once loading finishes. Failures are handled inside InitializeAsync.
        InitializeAsync(documentId);
    }

    // Initialization methods.
    #region Initialization

    protected async Task InitializeAsync(Guid? documentId)
    {
        // Any failure, such as a missing RF type, a missing terminal or a document that cannot be
        // found, shows its message and asks the view to close.
        try
        {
            // Must finish first: PrepareNewDocument needs the terminal series and the initial
            // status, and LoadDocumentAsync needs the status list, the series list and the
            // mappings.
            await RefreshData();
            // If we don't have an initial document, prepare a new one.
            if (!documentId.HasValue)
                PrepareNewDocument();
            else
                await LoadDocumentAsync(documentId.Value);
        }
        catch (Exception ex)
        {
            _messageDialogManager.Show(ex.Message, "Erro interno", MessageDialogButton.Ok);
            RequestClose?.Invoke();
        }
    }

    protected async Task RefreshData()
    {
        // Load RF Document Type.
        var documentTypes = await _documentTypeService.GetAllAsync();
        // First throws when no type has code "RF". The exception is caught by InitializeAsync.
        _rfDocumentType = documentTypes.First(t => t.Code == "RF");

        // Load Document Type Document Status Mapping.
        _documentTypeDocumentStatusMappings  = await _documentTypeDocumentStatusMappingService.GetAllAsync();

        // Statuses and the terminal run in sequence after the type is known. Series and units of
        // measure are independent of each other, so they load concurrently.
        await RefreshDocumentStatuses();
        await RefreshTerminal();
        await Task.WhenAll(RefreshSeries(), RefreshUOMs());
    }

    protected async Task RefreshDocumentStatuses()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            string[] includes = ["DocumentStatus"];
            var mappings = await _documentTypeDocumentStatusMappingService.GetByDocumentTypeIdAsync(_rfDocumentType.Id!.Value, includes);
            // Sorted by SortOrder, then only mappings with a loaded, selectable status are kept.
            // For example, sort orders 2 (selectable), 1 (not selectable) and 3 (selectable) give
            // the 2 and 3 statuses, in that order.
            var orderedDocumentStatuses = mappings
                .OrderBy(dsm => dsm.SortOrder)
                .Where(dsm => dsm.DocumentStatus != null && dsm.CanBeSelected)
                .Select(dsm => dsm.DocumentStatus!)
                .ToList(); // Materializa antes de limpar/adicionar
            
            // The query is materialized above, so the list can be cleared and refilled in place
            // and bound controls keep the same collection instance.
            DocumentStatuses.Clear();

            foreach (var documentStatus in orderedDocumentStatuses) 
            {
                DocumentStatuses.Add(documentStatus);
            }
        });
    }
    
    /// <summary>
    /// Loads default terminal from session and retrieves data for this terminal.
    /// </summary>
    protected async Task RefreshTerminal()
    {
        // Load default terminal.
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            // It must be loaded in session before calling ViewModel.
            _terminal = await _terminalService.FindByIdAsync(_sessionManager.TerminalId!.Value);
    
            // Get series based on terminal.
            _terminalSeries = await _seriesService.FindByIdAsync(_terminal.SeriesId!.Value);
        });
    }

    protected async Task RefreshLines()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            // A snapshot is iterated because each await can yield while the live line collection
            // is being edited.
            foreach (var line in DocumentModel.DocumentLines.ToList())
            {
                if (line.Product != null)
                {
                    // Assigning a freshly fetched product replaces the line's product object,
                    // including its unit of measure and product type.
                    line.Product = await _productService.FindByIdAsync(line.Product.Id!.Value, ["UOM", "ProductType"]);
                }
            }
        });
    }

    protected async Task RefreshUOMs()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            var uoms = await _uomService.GetAllAsync();
            Uoms.Clear();
            foreach (var uom in uoms) 
                Uoms.Add(uom);
        });
    }

    protected async Task RefreshSeries()
    {
        await UIThreadHelper.RunOnUIThreadAsync(async () =>
        {
            var allSeries = await _seriesService.GetAllAsync();
            // The selected series id is kept, and the selection is cleared before the list is
            // rebuilt. The selection is then restored from the new instances, so the selected item
            // is an object contained in Series.
            var selectedSeriesId = DocumentModel.Series?.Id;
            DocumentModel.Series = null;
            
            Series.Clear();
            
            foreach (var s in allSeries) 
                Series.Add(s);

            if (selectedSeriesId != null)
            {
                DocumentModel.Series = Series.FirstOrDefault(s => s.Id == selectedSeriesId);
            }
        });
    }
    
    private DocumentStatus GetInitialDocumentStatus()
    {
        // The initial status comes from the RF mapping flagged IsInitial, but it is taken from
        // DocumentStatuses. That status must therefore also be selectable, otherwise First throws.
        var initialDocumentStatusMapping = _documentTypeDocumentStatusMappings.First(
            m => m.DocumentTypeId == _rfDocumentType?.Id
                && m.IsInitial);

        return DocumentStatuses.First(ds => ds.Id == initialDocumentStatusMapping.DocumentStatusId);
    }

    public event Action? RequestClose;

    /// <summary>
    /// Stops trying to load a document and creates a new one.
    /// </summary>
    protected void PrepareNewDocument()
    {
        // Defaults: today's date, the RF type, the initial status and the terminal's series. The
        // series is looked up in the loaded list so the selection matches a list item, and it is
        // null when the terminal series is not listed.
        DocumentModel = new DocumentModel
        {
            Date = DateTime.Today,
            DocumentType = _rfDocumentType!,
            DocumentStatus = GetInitialDocumentStatus(),
            Series = Series.FirstOrDefault(s => s.Id == _terminalSeries!.Id)
        };

        IsClosed = false;
        // Subscribing after the initializer keeps the default assignments from marking the
        // document as changed.
        DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
        HasChanges = false;
    }
    
    private void DuplicateDocument()
    {
        // The copy starts from the entity built by the current model, so header fields, supplier
        // and lines carry over.
        Document document = DocumentModel.GetDocument();
        // With no Id, the copy is treated as new: the title shows "Criar" and Save reports a
        // creation. Line ids and allocations are cleared so the copy saves new lines and takes no
        // allocations from the source.
        document.Id = null;
        foreach (DocumentLine dl in document.DocumentLines ?? [])
        {
            dl.Id = null;
            dl.DocumentLineAllocations = [];
        }
        // The date and status are set before the handler is attached, so only HasChanges below
        // marks the copy as dirty.
        DocumentModel = new DocumentModel(document);
        DocumentModel.Date = DateTime.Today;
        DocumentModel.DocumentStatus = GetInitialDocumentStatus();
        
        IsClosed = false;
        DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
        // The copy is not stored yet, so it can be saved without a further edit.
        HasChanges = true;
    }

    public async Task LoadDocumentAsync(Guid documentId)
    {
        // Loads the supplier's product types for the line search filter, and each line's product,
        // product type and unit for the grid.
        string[] includes = ["DocumentType", "DocumentStatus", "Supplier", "Supplier.SupplierProductTypes", "DocumentLines", "DocumentLines.Product", "DocumentLines.Product.ProductType", "DocumentLines.UOM"];
        var document = await _documentService.FindByIdAsync(documentId, includes);
        if (document == null)
            throw new Exception("Documento não encontrado");

        if (document.DocumentLines == null)
            throw new Exception("Documento sem linhas");
        
        // The previous model's handler stays attached to the old object. Only the new model is
        // subscribed below.
        DocumentModel = new DocumentModel(document);

        // Force add DocumentStatus.
        if (DocumentModel.DocumentStatus != null)
        {
            // A status that is not selectable, for example one reached through cancellation, is
            // not in the list, so it is appended to let the selector display it. A status that is
            // found is replaced by the list instance so the selection matches.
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

        // Select Series.
        DocumentModel.Series = Series.FirstOrDefault(s => s.Id == DocumentModel.SeriesId);

        // Determine if document is still editable.
        var documentStatusMapping = _documentTypeDocumentStatusMappings.First(m => m.DocumentTypeId == _rfDocumentType?.Id && m.DocumentStatusId == DocumentModel.DocumentStatusId);
        // A document whose status mapping is final is treated as closed. First throws if no
        // mapping exists for this type and status pair.
        IsClosed = documentStatusMapping.IsFinal;
        
        // Attached last, so the status and series reassignments above do not count as edits and
        // HasChanges ends up false.
        DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
        HasChanges = false;
    }

    #endregion

    #region Events
    
    private void DocumentModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Any model property change marks the document as dirty. A supplier change also
        // re-evaluates AddLine, because CanAddLine depends only on the supplier.
        HasChanges = true;
        if (e.PropertyName == nameof(DocumentModel.Supplier))
        {
            AddLineCommand.NotifyCanExecuteChanged();
        }
    }
    #endregion

    #region Supplier

    [RelayCommand]
    protected void SupplierClear()
    {
        // Clearing the supplier disables adding lines through the change handler.
        DocumentModel.Supplier = null;
    }

    [RelayCommand]
    protected void SupplierSearch()
    {
        // The supplier's product types are requested because SearchProduct filters the catalogue
        // by them.
        string[] includes = ["SupplierProductTypes"];
        var supplierSearchWindow = new SupplierSearchWindow(null, includes);
        var result = supplierSearchWindow.ShowDialog();
        // ShowDialog returns a nullable bool, so only an explicit true assigns the chosen
        // supplier.
        if (result != null && result == true)
        {
            DocumentModel.Supplier = supplierSearchWindow.Result;
        }
    }
    #endregion

    #region DocumentLines

    /// <summary>
    /// Returns true when the selected line ends up with a product, or keeps its current one.
    /// Returns false when there is no supplier or selected line, when the search is cancelled or
    /// when the reference is unknown.
    /// </summary>
    public async Task<bool> OnReferenceLostFocus()
    {
        if (DocumentModel.Supplier == null)
            return false;
        
        if (SelectedLine == null)
            return false;

        // A blank reference opens the filtered product search instead of a lookup.
        if (String.IsNullOrWhiteSpace(SelectedLine.ProductReference))
        {
            var searchProduct = SearchProduct();
            if (searchProduct == null)
                return false;
            
            await LoadProduct(SelectedLine, searchProduct.Id!.Value);
            return true;
        }

        // A reference that still matches the line's current product needs no reload. For example,
        // a line whose product reference is "A1" with "A1" typed returns true without a query.
        if (SelectedLine.ProductReference == (SelectedLine.Product?.Reference ?? ""))
            return true;

        // A typed reference is looked up directly, without the supplier's product-type filter that
        // the search window applies.
        var product = await _productService.FindByReferenceAsync(SelectedLine.ProductReference);
        if (product == null)
            return false;

        await LoadProduct(SelectedLine, product.Id!.Value);
        return true;   
    }

    protected Product? SearchProduct()
    {
        if (DocumentModel.Supplier == null)
            return null;
        
        // The search is limited to the supplier's product types and skips mapping entries without
        // a type id.
        var supplierProductTypeInc = DocumentModel.Supplier.SupplierProductTypes
            .Where(spt => spt.ProductTypeId != null)
            .Select(spt => spt.ProductTypeId!.Value)
            .ToList();
        
        // Products already on any line are excluded. For example, lines holding X, X and Y exclude
        // the set {X, Y}.
        var productsExcludesIds = DocumentModel.DocumentLines
            .Where(dl => dl.Product != null)
            .Select(dl => dl.Product!.Id!.Value)
            .Distinct()
            .ToList();
    
        var productFilter = new ProductFilter()
        {
            ExcludedProductIds = productsExcludesIds,
            ProductTypeIds = supplierProductTypeInc,
        };
        
        var productSearchWindow = new ProductSearchWindow(productFilter);
        var result = productSearchWindow.ShowDialog();
        // A cancelled dialog, or a confirmed dialog with no selection, yields null.
        if (result == null || result == false || productSearchWindow.Result == null)
            return null;

        return productSearchWindow.Result;
    }

    protected async Task LoadProduct(DocumentLineModel documentLine, Guid productId)
    {
        string[] includes = ["UOM", "ProductType"];
        // A product that is not found sets the line's product to null.
        var product = await _productService.FindByIdAsync(productId, includes);
        documentLine.Product = product;
    }

    public async Task<bool> OnEndOfLine()
    {
        // Calls the method directly, so CanAddLine is not checked here.
        await AddLine();
        return true;
    }

    [RelayCommand(CanExecute = nameof(CanAddLine))]
    public async Task AddLine()
    {
        var documentLine = new DocumentLineModel();
        // The new line is blank until a product is chosen. Save drops lines that have no product.
        DocumentModel.DocumentLines.Add(documentLine);
        // Selecting the new line lets the grid move to it and enables RemoveLine.
        SelectedLine = documentLine;
        await Task.CompletedTask;
    }

    private bool CanAddLine()
    {
        return DocumentModel.Supplier != null;
    }

    [RelayCommand(CanExecute = nameof(CanRemoveLine))]
    public async Task RemoveLine()
    {
        if (SelectedLine == null)
            return;

        // The index is read before removal so the selection can stay at the same position.
        var index = DocumentModel.DocumentLines.IndexOf(SelectedLine);

        DocumentModel.DocumentLines.Remove(SelectedLine);

        if (DocumentModel.DocumentLines.Count == 0)
        {
            SelectedLine = null;
            return;
        }
        
        // Selects the line that took the removed one's place, or the new last line. With three
        // lines, removing index 2 selects index min(2, 1) = 1, and removing index 0 selects the
        // former second line.
        var newIndex = int.Min(index, DocumentModel.DocumentLines.Count - 1);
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
        // On failure the validator's reason is shown and the caller stops before anything is
        // saved.
        var validationResult = _documentValidator.Validate(document);
        if (!validationResult.IsValid)
        {
            _messageDialogManager.Show(validationResult.Reason, "Erro Validação", MessageDialogButton.Ok, MessageDialogIcon.Error);
            return false;
        }

        return true;
    }

    [RelayCommand(CanExecute = nameof(CanSave))]
    public async Task Save()
    {
        // Lines without a product are dropped from the saved entity only; the model keeps them
        // until the reload replaces it.
        var document = DocumentModel.GetDocument();

        // Cleanup blank lines.
        document.DocumentLines = document.DocumentLines
            .Where(dl => dl.Product != null)
            .ToList();

        if (!Validate(document))
            return;

        // Decided before saving, because the saved document comes back with an Id.
        var message = document.Id == null ? "Registo Criado!" : "Registo Atualizado!";
        try
        {
            // Save
            document = await _documentService.SaveDocumentAsync(document);

            // Reload Document.
            await LoadDocumentAsync(document.Id!.Value);

            // Display Successs Message.
            _messageDialogManager.Show(message, "Successo", MessageDialogButton.Ok, MessageDialogIcon.Information);
        }
        catch (Exception ex)
        {
            // Aggregate error messages.
            var messages = new StringBuilder();
            // Walks the inner-exception chain, one message per line. An outer exception wrapping
            // one inner exception produces two lines.
            Exception? e = ex;
            while (e != null)
            {
                messages.AppendLine(e.Message);
                e = e.InnerException;
            }
            
            // Display Error Message.
            _messageDialogManager.Show("Erro: " + messages, "Erro", MessageDialogButton.Ok, MessageDialogIcon.Error);
        }        
    }

    protected bool CanSave()
    {
        return HasChanges;
    }

    [RelayCommand]
    private void New()
    {
        // Replaces the current model with a fresh one; unsaved edits are not kept and no
        // confirmation is asked.
        PrepareNewDocument();
    }

    [RelayCommand(CanExecute = nameof(CanDuplicate))]
    private void Duplicate()
    {
        DuplicateDocument();
    }

    /// <summary>
    /// Only a stored document can be copied.
    /// </summary>
    protected bool CanDuplicate() => DocumentModel.Id != null;

    [RelayCommand(CanExecute = nameof(CanDelete))]
    private async Task Delete()
    {
        if (!DocumentModel.Id.HasValue)
            return;

        // Cancelling changes the status to "canceled" rather than removing the record, and only a
        // Yes answer proceeds.
        var messageResult = _messageDialogManager.Show("Tem a certeza que quer cancelar este documento?", "Confirmação", MessageDialogButton.YesNo, MessageDialogIcon.Question);
        if (messageResult != MessageDialogResult.Yes)
            return;

        try
        {
            // Update Document Status.
            await _documentService.SetDocumentStatusAsync(DocumentModel.Id.Value, "canceled");

            // Reload Document.
            await LoadDocumentAsync(DocumentModel.Id.Value);
        }
        catch (Exception ex)
        {
            // The model stays as it was; the document is only reloaded when the status update
            // succeeds.
            _messageDialogManager.Show("Erro ao cancelar documento: " + ex.Message, "Cancelar Documento", MessageDialogButton.Ok, MessageDialogIcon.Error);
        }
    }

    /// <summary>
    /// After a successful cancellation the reload replaces DocumentModel, which re-evaluates this
    /// check and disables the command.
    /// </summary>
    protected bool CanDelete()
    {
        if (!DocumentModel.Id.HasValue)
            return false;

        // Can't cancel documents already cancelled.
        if (DocumentModel.DocumentStatus?.Code == "canceled")
            return false;

        return true;
    }

    [RelayCommand]
    private async Task First()
    {
        // Navigation stays within the RF type and the current series. First and Last also work for
        // an unsaved document, because they do not need an Id.
        if (_rfDocumentType == null || DocumentModel.Series == null)
            return;

        var document = await _documentService.GetFirstAsync(_rfDocumentType.Id!.Value, DocumentModel.Series.Id!.Value);
        // Returning the document that is already shown means there is nothing to move to, so the
        // reload is skipped.
        if (document == null || document.Id == DocumentModel.Id)
            return;

        await LoadDocumentAsync(document.Id!.Value);
    }

    [RelayCommand]
    private async Task Next()
    {
        // Next and Previous are relative to the current Id, so an unsaved document cannot step.
        if (DocumentModel.Id == null)
            return;

        if (_rfDocumentType == null || DocumentModel.Series == null)
            return;

        var document = await _documentService.GetNextAsync(_rfDocumentType.Id!.Value, DocumentModel.Series.Id!.Value, DocumentModel.Id!.Value);
        // The same document, or none, comes back at the end of the series; the view then stays
        // where it is.
        if (document == null || document.Id == DocumentModel.Id)
            return;

        await LoadDocumentAsync(document.Id!.Value);
    }

    [RelayCommand]
    private async Task Previous()
    {
        if (DocumentModel.Id == null)
            return;

        if (_rfDocumentType == null || DocumentModel.Series == null)
            return;

        var document = await _documentService.GetPreviousAsync(_rfDocumentType.Id!.Value, DocumentModel.Series.Id!.Value, DocumentModel.Id!.Value);
        // Same rule as Next: no result or the same document leaves the current one loaded.
        if (document == null || document.Id == DocumentModel.Id)
            return;

        await LoadDocumentAsync(document.Id!.Value);
    }

    [RelayCommand]
    private async Task Last()
    {
        if (_rfDocumentType == null || DocumentModel.Series == null)
            return;

        var document = await _documentService.GetLastAsync(_rfDocumentType.Id!.Value, DocumentModel.Series.Id!.Value);
        // The current document already being the last one, or the series being empty, leaves the
        // view unchanged.
        if (document == null || document.Id == DocumentModel.Id)
            return;

        await LoadDocumentAsync(document.Id!.Value);
    }

    #endregion
}
