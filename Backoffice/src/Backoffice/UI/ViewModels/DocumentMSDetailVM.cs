/*
 * Backs a WPF screen for creating and editing a single document of type "MS". Construction
 * resolves services, then asynchronously loads reference data (document type, status mappings,
 * pallet handling unit type, selectable statuses, the terminal with its series and building,
 * series, UOMs and locations) and then either prepares a new document or loads one by id. The view
 * binds to DocumentModel and the observable collections, while relay commands edit lines, group
 * allocations onto pallets, save, cancel, duplicate and step through documents of the same series.
 * RefreshData must finish before PrepareNewDocument or LoadDocumentAsync, because both read the
 * cached type, statuses, mappings and lists it fills. Each time DocumentModel is replaced, a
 * PropertyChanged handler is attached so that changing the origin re-queries the destination list.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Extensions.Logging;
using Shared.Interfaces;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Data.Entities;
using Shared.DI.Infrastructure;
using Backoffice.UI.Views;
using Shared.Client.Interfaces;
using Shared.Client.Enums;
using Shared.Client.Managers;
using Shared.Client.Wpf.Helper;
using CloneExtensions;
using Shared.Client.Models;
using Shared.Common.Validators;
using Shared.Common;
using Shared.Data.Filters;

namespace Backoffice.UI.ViewModels;

public partial class DocumentMSDetailVM : ObservableObject
{
	// Events
	public event Action? RequestClose;
	
	// Internal Properties
	public Window Window { get; set; }

	// Events
	private readonly IEntityEventStore _entityEventStore;

	// Managers
	private readonly SessionManager _sessionManager;
	
	// Services
	private readonly IDocumentService _documentService;
	/// <summary>
	/// Every service below is resolved through ServiceLocator in the constructor and kept for the
	/// lifetime of the view model.
	/// </summary>
	private readonly IDocumentStatusService _documentStatusService;
	private readonly IDocumentTypeService _documentTypeService;
	private readonly IDocumentTypeDocumentStatusMappingService _documentTypeDocumentStatusMappingService;
	private readonly IEggProductionSystemService _eggProductionSystemService;
	private readonly IHandlingUnitService _handlingUnitService;
	private readonly IHandlingUnitTypeService _handlingUnitTypeService;
	private readonly ILogger<DocumentMSDetailVM> _logger;
	private readonly ILotTypeService _lotTypeService;
	private readonly IMessageDialogManager _messageDialogManager;
	private readonly IProductService _productService;
	private readonly IProductTypeService _productTypeService;
	private readonly ISeriesService _seriesService;
	private readonly ITerminalService _terminalService;
	private readonly IUOMService _uomService;
	private readonly ILocationService _locationService;

	/// <summary>
	/// Set by RefreshData to the document type whose Code is "MS"; navigation queries, status
	/// mapping lookups, new documents and the title all use it, and it stays null until that load
	/// completes.
	/// </summary>
	private DocumentType? _msDocumentType = null;
	/// <summary>
	/// Handling unit type with the pallet code, whose Id is given to every pallet created by
	/// PackLines.
	/// </summary>
	private HandlingUnitType? _palletHandlingUnitType = null;
	/// <summary>
	/// Terminal of the current session; its series becomes the default for new documents and its
	/// location decides _terminalBuilding.
	/// </summary>
	private Terminal? _terminal = null;
	/// <summary>
	/// The terminal's location, or that location's parent when it has one; RefreshOriginLocations
	/// only lists stock-holding children of this location.
	/// </summary>
	private Location? _terminalBuilding = null;
	private Series? _terminalSeries = null;

	// Validators
	private readonly DocumentValidator _documentValidator = new DocumentValidator();

	/// <summary>
	/// Mappings for all document types, filtered by the MS type id when looking up the initial
	/// status or whether a status is final.
	/// </summary>
	private List<DocumentTypeDocumentStatusMapping> _documentTypeDocumentStatusMappings = new List<DocumentTypeDocumentStatusMapping>();
	private List<EggProductionSystem> _eggProductionSystems = new List<EggProductionSystem>();
	private List<LotType> _lotTypes = new List<LotType>();

	#region Observable Properties

	// Document Model
	[ObservableProperty, NotifyCanExecuteChangedFor(nameof(DuplicateCommand)), NotifyCanExecuteChangedFor(nameof(DeleteCommand)), NotifyPropertyChangedFor(nameof(IsEditMode))]
	[NotifyPropertyChangedFor(nameof(DocumentTitle))]
	private DocumentModel documentModel = new DocumentModel();
	/// <summary>
	/// True only when every allocation on every line has a DestinationHandlingUnitId; a single
	/// allocation without one makes it false, and a document with no allocations gives true. Being
	/// computed, it is raised by hand in RemoveLine and LoadProduct.
	/// </summary>
	public bool CanChangePavillion => !this.DocumentModel.DocumentLines.Any(d => d.DocumentLineAllocations.Any(dla => !dla.DestinationHandlingUnitId.HasValue));

	// HandlingUnit collection
	[ObservableProperty]
	private ObservableCollection<HandlingUnit> handlingUnits = new ObservableCollection<HandlingUnit>();
	
	// Statuses
	[ObservableProperty]
	private ObservableCollection<DocumentStatus> documentStatuses = new ObservableCollection<DocumentStatus>();

	/// <summary>
	/// Changing the selected line re-queries the can-execute state of the remove and pack commands.
	/// </summary>
	[ObservableProperty, NotifyCanExecuteChangedFor(nameof(RemoveLineCommand)), NotifyCanExecuteChangedFor(nameof(PackLinesCommand))]
	public DocumentLineModel selectedLine;
	
	// Origin & Destination Locations
	[ObservableProperty]
	public ObservableCollection<Location> originLocations = new ObservableCollection<Location>();

	/// <summary>
	/// Filled by RefreshDestinationLocations with the stock-holding siblings of the chosen origin,
	/// never including the origin itself.
	/// </summary>
	[ObservableProperty]
	public ObservableCollection<Location> destinationLocations = new ObservableCollection<Location>();
	
	// UOMs
	[ObservableProperty]
	public List<UOM> uoms = new List<UOM>();

	// Series
	[ObservableProperty]
	public List<Series> series = new List<Series>();
	
	// Page State
	[ObservableProperty]
	private bool isEditMode = false;
	
	/// <summary>
	/// Copied from the IsFinal flag of the current status mapping; the line detail dialog receives
	/// it and Return only runs when it is true.
	/// </summary>
	[ObservableProperty]
	private bool isClosed = false;

	/// <summary>
	/// Computed by RefreshVisibilities from the current status code.
	/// </summary>
	[ObservableProperty]
	private bool isFinishButtonVisible = false;

	#endregion

	#region Relay Commands

	/// <summary>
	/// Copies the line quantity into its allocation only in the simple case: line quantity 12 with
	/// exactly one allocation of 0 sets that allocation to 12, while an allocation already at 5, or
	/// a line with two allocations, is left as it is.
	/// </summary>
	[RelayCommand]
	private void QuantityLostFocus()
	{
		if (this.SelectedLine == null)
			return;

		if (this.SelectedLine.Quantity == 0)
			return;

		// if there is not exactly one allocation, do nothing
		if (this.SelectedLine.DocumentLineAllocations.Count != 1)
			return;

		var documentLineAllocation = this.SelectedLine.DocumentLineAllocations[0];
		if (documentLineAllocation.Quantity > 0)
			return;

		documentLineAllocation.Quantity = this.SelectedLine.Quantity;
	}
	
	/// <summary>
	/// Opens the line detail dialog on a copy of the line, so cancelling leaves the grid untouched;
	/// on OK the line is replaced in place and its quantity recomputed from the returned
	/// allocations.
	/// </summary>
	[RelayCommand]
	public void LineDetails(DocumentLineModel? selectedLineModel)
	{
		if (selectedLineModel == null)
			return;

		// A clone is edited so the dialog's changes only reach the document through Result.
		var documentLineClone = selectedLineModel.GetDocumentLine().GetClone();

		// The dialog gets a copy of the handling unit list and may add units to it; new entries
		// are merged back further down.
		var hUs = this.HandlingUnits.ToList();
		var documentLineDetailDialog = new DocumentLineDetailDialog(this._msDocumentType.OperationType, this.IsClosed, this.DocumentModel.Series, documentLineClone, hUs, this.DocumentModel.LayDate, this.DocumentModel.OriginLocation?.EggProducerCode, this.DocumentModel.OriginLocation, true);
		if (documentLineDetailDialog.ShowDialog() != true)
			return;
		if (documentLineDetailDialog.Result == null)
			return;

		// If the line was removed while the dialog was open, its result is discarded.
		var index = this.DocumentModel.DocumentLines.IndexOf(selectedLineModel);
		if (index < 0)
			return;

		// Only units not already present are appended, so pallets created in the dialog become
		// available to other lines.
		foreach (var hu in hUs)
		{
			if (!this.HandlingUnits.Contains(hu))
				this.HandlingUnits.Add(hu);
		}

		var updatedDocumentLine = new DocumentLineModel(documentLineDetailDialog.Result);
		// The line quantity becomes the sum of its allocations, e.g. allocations of 10 and 6 give
		// 16.
		updatedDocumentLine.Quantity = updatedDocumentLine.DocumentLineAllocations.Sum(dla => dla.Quantity);
		// Removing and inserting at the same index keeps the grid order and swaps the row for the
		// new model.
		this.DocumentModel.DocumentLines.RemoveAt(index);
		this.DocumentModel.DocumentLines.Insert(index, updatedDocumentLine);
	}
	
	/// <summary>
	/// Appends an empty line and selects it, so later edits and reference lookups act on it;
	/// OnEndOfLine awaits this.
	/// </summary>
	[RelayCommand]
	public async Task AddLine()
	{
		var documentLineModel = new DocumentLineModel();
		this.DocumentModel.DocumentLines.Add(documentLineModel);
		this.SelectedLine = documentLineModel;
		
		await Task.CompletedTask;
	}

	/// <summary>
	/// Puts every allocation that has no destination handling unit onto one new pallet numbered
	/// after the highest counter among unsaved units (those without an Id).
	/// </summary>
	[RelayCommand]
	public void PackLines()
	{
		// get all allocations without pallets
		var allocationsWithoutPallet = this.DocumentModel.DocumentLines.SelectMany(dl => dl.DocumentLineAllocations).Where(dla => dla.DestinationHandlingUnit == null).ToList();
		// With nothing left to palletise, an error dialog is shown and no pallet is created.
		if (allocationsWithoutPallet.Count() == 0)
		{
			this._messageDialogManager.Show("Não existem items para paletizar", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
			return;
		}
		// The cast to int? makes Max return null on an empty sequence instead of throwing. Unsaved
		// pallets with counters 1 and 3 give counter 4 and label PAL0004; with none, the first
		// pallet is PAL0001.
		var counter = this.HandlingUnits.Where(hu => !hu.Id.HasValue).Max(hu => (int?)hu.Counter) ?? 0;
		counter = counter + 1;
		var newHandlingUnit = new HandlingUnit
		{
			HandlingUnitTypeId = this._palletHandlingUnitType.Id, Counter = counter, LabelCode = $"PAL{counter:D4}"
		};
		this.HandlingUnits.Add(newHandlingUnit);
		foreach (var allocation in allocationsWithoutPallet)
			allocation.DestinationHandlingUnit = newHandlingUnit;
	}
	/// <summary>
	/// Uses the same filter as PackLines and is true when at least one allocation is still without
	/// a destination handling unit.
	/// </summary>
	public bool CanPackLines()
	{
		return this.DocumentModel.DocumentLines.SelectMany(dl => dl.DocumentLineAllocations).Where(dla => dla.DestinationHandlingUnit == null).Any();
	}
	
	/// <summary>
	/// Removes the selected line and raises CanChangePavillion, because removing a line can change
	/// that computed value.
	/// </summary>
	[RelayCommand(CanExecute = nameof(CanRemoveLine))]
	public void RemoveLine()
	{
		if (this.SelectedLine == null)
			return;

		this.DocumentModel.DocumentLines.Remove(this.SelectedLine);
		this.OnPropertyChanged(nameof(this.CanChangePavillion));
	}

	private bool CanRemoveLine()
	{
		return this.SelectedLine != null;
	}

	[RelayCommand]
	public async Task GridDoubleClick(DocumentLine selectedLine)
	{
		await Task.CompletedTask;
	}

	/// <summary>
	/// The owning view is expected to close the window when RequestClose is raised.
	/// </summary>
	[RelayCommand]
	public void Cancel()
	{
		RequestClose?.Invoke();
	}
	
	/// <summary>
	/// Runs DocumentValidator on the entity and, on failure, shows its Reason and returns false so
	/// the caller stops.
	/// </summary>
	protected bool Validate(Document document)
	{
		var validationResult = this._documentValidator.Validate(document);
		if (!validationResult.IsValid)
		{
			this._messageDialogManager.Show(validationResult.Reason, "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Error);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Copies header locations onto allocations, builds the entity, drops empty lines, validates,
	/// asks for confirmation when finishing with short lines, persists and reloads. Returns true
	/// only after a successful save.
	/// </summary>
	[RelayCommand(CanExecute = nameof(CanSave))]
	public async Task<bool> Save()
	{
		if (!this.CanSave())
			return false;
		
		// Every allocation takes the header's current origin and destination, so a location
		// changed after lines were entered still reaches all of them.
		foreach (var dl in this.DocumentModel.DocumentLines)
		{
			foreach (var dla in dl.DocumentLineAllocations)
			{
				dla.OriginLocation = this.DocumentModel.OriginLocation;
				dla.DestinationLocation = this.DocumentModel.DestinationLocation;
			}
		}
		
		var document = this.DocumentModel.GetDocument();

		// remove all lines that are not note or section or do not have a product
		document.DocumentLines = document.DocumentLines.Where(dl => dl.LineType == "note" || dl.LineType == "section" || dl.Product != null).ToList();
		
		// Validation runs on the filtered entity, so empty product lines never cause a validation
		// error.
		if (!this.Validate(document))
			return false;

		// A line is short when OrderedQuantity exceeds the sum of its allocation quantities, with
		// missing allocations counting as 0; ordered 20 against allocations 8 and 10 (18) is
		// short, and answering No aborts the save.
		if(document.DocumentStatus.Code == "finished")
		{
			// check if there are lines that are not satisfied
			var anyMissing = document.DocumentLines.Where(dl => dl.OrderedQuantity > (dl.DocumentLineAllocations ?? new List<DocumentLineAllocation>()).Sum(dla => dla.Quantity)).Any();
			if(anyMissing)
			{
				if (this._messageDialogManager.Show("Existem linha não satisfeitas\n Tem a certeza que quer fechar o documento?", "Confirmação", MessageDialogButton.YesNo, MessageDialogIcon.Question) == MessageDialogResult.No)
					return false;
			}
		}
		
		// update entry
		var message = !document.Id.HasValue ? "Registo Criado!" : "Registo Atualizado!";

		// The message above is picked before saving because the returned document always carries
		// an Id.
		try
		{
			document = await this._documentService.SaveDocumentAsync(document); 
			// Reloading rebuilds the model, handling units and IsClosed from stored data, picking
			// up ids and values assigned on save.
			await this.LoadDocumentAsync(document.Id.Value);
			
			this._messageDialogManager.Show(message, "Successo", MessageDialogButton.OK, MessageDialogIcon.Information);
			return true;
		}
		
		catch (Exception e)
		{
			// Collects one message per exception along the InnerException chain, outermost first.
			var stringBuilder = new StringBuilder();
			while (e != null)
			{
				stringBuilder.AppendLine(e.Message);
				e = e.InnerException;
			}
				
			this._messageDialogManager.Show("Erro: " + stringBuilder?.ToString(), "Erro", MessageDialogButton.OK, MessageDialogIcon.Error);
			return false;
		}
	}

	protected bool CanSave()
	{
		return true;
	}
	
	/// <summary>
	/// Discards the current model and starts a blank document with default values.
	/// </summary>
	[RelayCommand]
	private void New()
	{
		this.PrepareNewDocument();
	}

	/// <summary>
	/// Only saved documents can be duplicated; CanDuplicate is re-queried whenever DocumentModel
	/// changes.
	/// </summary>
	[RelayCommand(CanExecute = nameof(CanDuplicate))]
	private void Duplicate()
	{
		this.DuplicateDocument();
	}

	protected bool CanDuplicate() => this.DocumentModel.Id.HasValue;
	
	/// <summary>
	/// Rather than removing the record, sets its status to "canceled" after a Yes answer (No and
	/// Cancel both abort) and reloads it so status, IsClosed and the finish button reflect the
	/// change.
	/// </summary>
	[RelayCommand(CanExecute = nameof(CanDelete))]
	private async Task Delete()
	{
		if(!this.DocumentModel.Id.HasValue)
			return;

		var confirmation = this._messageDialogManager.Show("Tem a certeza que quer cancelar este documento?", "Confirmação", MessageDialogButton.YesNoCancel, MessageDialogIcon.Question);
		if(confirmation != MessageDialogResult.Yes)
			return;

		try
		{
			await this._documentService.SetDocumentStatusAsync(this.DocumentModel.Id.Value, "canceled");
			await this.LoadDocumentAsync(this.DocumentModel.Id.Value);
		}
		catch(Exception ex)
		{
			this._messageDialogManager.Show($"Erro ao cancelar documento: {ex.Message}", "Cancelar Documento", MessageDialogButton.OK, MessageDialogIcon.Error);
		}
	}
	/// <summary>
	/// Cancelling is refused for unsaved documents and for documents already canceled.
	/// </summary>
	protected bool CanDelete()
	{
		if (!this.DocumentModel.Id.HasValue)
			return false;
		
		if (this.DocumentModel.DocumentStatus?.Code == "canceled")
			return false;
		
		return true;
	}

	/// <summary>
	/// First and Last fetch the boundary document of the MS type within the current series and load
	/// it only when it differs from the one shown.
	/// </summary>
	[RelayCommand]
	private async Task First()
	{
		if(this._msDocumentType == null)
			return;

		if(this.DocumentModel.Series == null)
			return;

		var document = await this._documentService.GetFirstAsync(this._msDocumentType.Id.Value, this.DocumentModel.Series.Id.Value);
		if(document != null && document.Id != this.DocumentModel.Id)
			await this.LoadDocumentAsync(document.Id.Value);
	}

	/// <summary>
	/// Next and Previous also need a saved current document, since its Id is the anchor for the
	/// lookup.
	/// </summary>
	[RelayCommand]
	private async Task Next()
	{
		if(!this.DocumentModel.Id.HasValue)
			return;

		if(this._msDocumentType == null)
			return;
	
		if(this.DocumentModel.Series == null)
			return;
	
		var document = await this._documentService.GetNextAsync(this._msDocumentType.Id.Value, this.DocumentModel.Series.Id.Value, this.DocumentModel.Id.Value);
		if(document != null && document.Id != this.DocumentModel.Id)
			await this.LoadDocumentAsync(document.Id.Value);
	}

	/// <summary>
	/// Steps back within the same type and series; the first document yields nothing to load or the
	/// same one, and no reload happens.
	/// </summary>
	[RelayCommand]
	private async Task Previous()
	{
		if(!this.DocumentModel.Id.HasValue)
			return;

		if(this._msDocumentType == null)
			return;

		if(this.DocumentModel.Series == null)
			return;

		var document = await this._documentService.GetPreviousAsync(this._msDocumentType.Id.Value, this.DocumentModel.Series.Id.Value, this.DocumentModel.Id.Value);
		if(document != null && document.Id != this.DocumentModel.Id)
			await this.LoadDocumentAsync(document.Id.Value);
	}

	/// <summary>
	/// Loads the newest document of the MS type in the current series, skipping the reload when it
	/// is the one shown.
	/// </summary>
	[RelayCommand]
	private async Task Last() {

		if(this._msDocumentType == null)
			return;

		if(this.DocumentModel.Series == null)
			return;
		
		var document = await this._documentService.GetLastAsync(this._msDocumentType.Id.Value, this.DocumentModel.Series.Id.Value);
		if(document != null && document.Id != this.DocumentModel.Id)
			await this.LoadDocumentAsync(document.Id.Value);
	}
	
	/// <summary>
	/// Available only on closed documents; opens the return dialog, owned by Window, on an entity
	/// built from the current model, and does nothing with its result.
	/// </summary>
	[RelayCommand]
	private async Task Return()
	{
		if(this._msDocumentType == null)
			return;
		if(this.DocumentModel.Series == null)
			return;
		if(!this.IsClosed)
			return;
		
		var documentRMReturnDialog = new DocumentRMReturnDialog(this.DocumentModel.GetDocument());
		documentRMReturnDialog.Owner = this.Window;
		documentRMReturnDialog.ShowDialog();
		await Task.CompletedTask;
	}
	
	#endregion
	
	/// <summary>
	/// Saved documents show the type description plus barcode, unsaved ones "Criar" plus the
	/// description; both parts are empty while the type is still loading.
	/// </summary>
	public string DocumentTitle
	{
		get
		{
			if (this.DocumentModel.Id.HasValue)
				return $"{this._msDocumentType?.Description} {this.DocumentModel.Barcode}";
			return $"Criar {this._msDocumentType?.Description}";
		}
	}

	/// <summary>
	/// Resolves dependencies and starts InitializeAsync without awaiting it, so the constructor
	/// returns before any data is loaded and load errors are handled inside InitializeAsync.
	/// </summary>
	public DocumentMSDetailVM(Guid? documentId = null)
	{
		// Register Events
		this._entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
		
		// Managers
		this._sessionManager = ServiceLocator.GetRequiredService<SessionManager>();
		
		// Services
		this._documentService = ServiceLocator.GetRequiredService<IDocumentService>();
		this._documentStatusService = ServiceLocator.GetRequiredService<IDocumentStatusService>();
		this._documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
		this._documentTypeDocumentStatusMappingService = ServiceLocator.GetRequiredService<IDocumentTypeDocumentStatusMappingService>();
		this._handlingUnitService = ServiceLocator.GetRequiredService<IHandlingUnitService>();
		this._eggProductionSystemService = ServiceLocator.GetRequiredService<IEggProductionSystemService>();
		this._handlingUnitTypeService = ServiceLocator.GetRequiredService<IHandlingUnitTypeService>();
		this._logger = ServiceLocator.GetRequiredService<ILogger<DocumentMSDetailVM>>();
		this._lotTypeService = ServiceLocator.GetRequiredService<ILotTypeService>();
		this._messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
		this._productService = ServiceLocator.GetRequiredService<IProductService>();
		this._productTypeService = ServiceLocator.GetRequiredService<IProductTypeService>();
		this._seriesService = ServiceLocator.GetRequiredService<ISeriesService>();
		this._terminalService = ServiceLocator.GetRequiredService<ITerminalService>();
		this._uomService = ServiceLocator.GetRequiredService<IUOMService>();
		this._locationService = ServiceLocator.GetRequiredService<ILocationService>();

		// Any Product update event reloads the products on the current lines.
		this._entityEventStore.RegisterHandler<EntityUpdatedEvent<Product>>(evt =>
		{
			this.RefreshLines();
		});
		this.InitializeAsync(documentId);
	}
	
	/// <summary>
	/// Reference data is loaded first because PrepareNewDocument and LoadDocumentAsync read the
	/// type, statuses, mappings, series and locations; any failure is logged, shown and ends with a
	/// close request.
	/// </summary>
	private async Task InitializeAsync(Guid? documentId)
	{
		try
		{
			await this.RefreshData();

			if(!documentId.HasValue)
			{
				this.PrepareNewDocument();
			}
			else
			{
				await this.LoadDocumentAsync(documentId.Value);
			}
		}
		catch (Exception e)
		{
			this._logger.LogError(e, "DocumentMSDetailVM.InitializeAsync");		
			this._messageDialogManager.Show(e.Message, "Erro interno");
			this.RequestClose?.Invoke();
		}
	}

	/// <summary>
	/// First throws when no type with code "MS" or no pallet type exists, which InitializeAsync
	/// catches. Statuses need _msDocumentType and origin locations need _terminalBuilding, so those
	/// two refreshes are awaited before the parallel group.
	/// </summary>
	protected async Task RefreshData()
	{
		// Document Types
		var documentTypes = await this._documentTypeService.GetAllAsync();
		this._msDocumentType = documentTypes.First(t => t.Code == "MS");
		
		this._documentTypeDocumentStatusMappings = await this._documentTypeDocumentStatusMappingService.GetAllAsync();
		
		var handlingUnitTypes = await this._handlingUnitTypeService.GetAllAsync();
		this._palletHandlingUnitType = handlingUnitTypes.First(hut => hut.Code == HandlingUnitType.Pallet);
		
		await this.RefreshDocumentStatuses();
		await this.RefreshTerminal();
		
		// The four list refreshes start together, each marshalling its work onto the UI thread.
		await Task.WhenAll(
			this.RefreshSeries(),
			this.RefreshUOMs(),
			this.RefreshDestinationLocations(),
			this.RefreshOriginLocations()
			);
	}
	
	/// <summary>
	/// Keeps the statuses mapped to the MS type in SortOrder, only those marked CanBeSelected and
	/// with a loaded DocumentStatus, replacing the bound collection's contents.
	/// </summary>
	protected async Task RefreshDocumentStatuses()
	{
		await UIThreadHelper.RunOnUIThreadAsync(async () =>
		{
			var documentStatuses = (await this._documentTypeDocumentStatusMappingService.GetByDocumentTypeIdAsync(this._msDocumentType!.Id!.Value, new[] { "DocumentStatus" }))
				.OrderBy(dsm => dsm.SortOrder)
				.Where(dsm => dsm.DocumentStatus != null && dsm.CanBeSelected)
				.Select(dsm => dsm.DocumentStatus!)
				.ToList();
			this.DocumentStatuses.Clear();
				
			foreach(var documentStatus in documentStatuses)
				this.DocumentStatuses.Add(documentStatus);
		});
	}
	
	/// <summary>
	/// Reads the session's TerminalId, then the terminal's series and location; the building climbs
	/// only one level, to the location's direct parent.
	/// </summary>
	protected async Task RefreshTerminal()
	{
		await UIThreadHelper.RunOnUIThreadAsync(async () =>
		{
			this._terminal = await this._terminalService.FindByIdAsync(this._sessionManager.TerminalId!.Value);
			this._terminalSeries = await this._seriesService.FindByIdAsync(this._terminal.SeriesId!.Value);
			this._terminalBuilding = await this._locationService.FindByIdAsync(this._terminal.LocationId!.Value);
			if(this._terminalBuilding.ParentId.HasValue)
				this._terminalBuilding = await this._locationService.FindByIdAsync(this._terminalBuilding.ParentId.Value);
		});
	}

	/// <summary>
	/// Replaces each line's product with a freshly fetched copy including its related data;
	/// iterating over a ToList snapshot keeps the loop valid if lines change between awaits.
	/// </summary>
	protected async Task RefreshLines()
	{
		await UIThreadHelper.RunOnUIThreadAsync(async () =>
		{
			foreach(var dl in this.DocumentModel.DocumentLines.ToList())
			{
				if(dl.Product != null)
				{
					dl.Product = await this._productService.FindByIdAsync(dl.Product.Id.Value, new [] {"EggProductionSystem", "UOM", "ProductType", "StockTrackingType"});
				}
			}			
		});
	}
	
	/// <summary>
	/// Remembers the selected series id, refills the list, and reselects by id so the selection
	/// points at an instance in the new list; if that series is gone it stays null.
	/// </summary>
	protected async Task RefreshSeries()
	{
		await UIThreadHelper.RunOnUIThreadAsync(async () =>
		{
			var series = await this._seriesService.GetAllAsync();
			var selectedSeriesId = this.DocumentModel.Series?.Id;
			this.DocumentModel.Series = null;
			this.Series.Clear();
			foreach(var serie in series)
				this.Series.Add(serie);
			if(selectedSeriesId != null)
				this.DocumentModel.Series = this.Series.FirstOrDefault(s => s.Id == selectedSeriesId);
		});
	}
	
	/// <summary>
	/// Replaces the UOM list contents with all UOMs from the service.
	/// </summary>
	protected async Task RefreshUOMs()
	{
		await UIThreadHelper.RunOnUIThreadAsync(async () =>
		{
			var uoms = await this._uomService.GetAllAsync();
			this.Uoms.Clear();
			foreach(var uom in uoms)
				this.Uoms.Add(uom);
		});
	}
	
	/// <summary>
	/// Lists stock-holding locations under the terminal building, keeps the previous origin when
	/// its id is still present, otherwise picks the first one, and leaves it null only when the
	/// list is empty.
	/// </summary>
	protected async Task RefreshOriginLocations()
	{
		await UIThreadHelper.RunOnUIThreadAsync(async () =>
		{
			var origins = await this._locationService.GetAllAsync(new LocationFilter() {HasStock = true, ParentId = this._terminalBuilding.Id.Value});
			var selectedOriginLocationId = (Guid?)null;
			if(this.DocumentModel.OriginLocation != null)
				selectedOriginLocationId = this.DocumentModel.OriginLocation.Id;
			this.OriginLocations.Clear();
			foreach(var origin in origins)
			{
				this.OriginLocations.Add(origin);
			}
			this.DocumentModel.OriginLocation = null;
			if(selectedOriginLocationId != null)
				this.DocumentModel.OriginLocation = this.OriginLocations.FirstOrDefault(p => p.Id == selectedOriginLocationId);
			
			// if no location is selected, select the first one
			if(this.DocumentModel.OriginLocation == null && this.OriginLocations.Count() > 0)
			{
				this.DocumentModel.OriginLocation = this.OriginLocations.FirstOrDefault();
			}
		});
	}
	
	/// <summary>
	/// Destinations are stock-holding children of the origin's parent, or of the origin itself when
	/// it has no parent, minus the origin; with origin A under building B the list is A's siblings
	/// under B.
	/// </summary>
	protected async Task RefreshDestinationLocations()
	{
		await UIThreadHelper.RunOnUIThreadAsync(async () =>
		{
			this.DestinationLocations.Clear();
			if(this.DocumentModel.OriginLocation == null)
				return;
			var parentId = this.DocumentModel.OriginLocation.ParentId ?? this.DocumentModel.OriginLocation.Id;

			var destinations = (await this._locationService.GetAllAsync(new LocationFilter() {HasStock = true, ParentId = parentId.Value}))
				.Where(l => l.Id != this.DocumentModel.OriginLocation.Id)
				.ToList();

			var selectedDestinationLocationId = (Guid?)null;
			if(this.DocumentModel.DestinationLocation != null)
				selectedDestinationLocationId = this.DocumentModel.DestinationLocation.Id;
			this.DocumentModel.DestinationLocation = null;
			this.DestinationLocations.Clear();
			foreach(var destination in destinations)
				this.DestinationLocations.Add(destination);
			if(selectedDestinationLocationId != null)
				this.DocumentModel.DestinationLocation = this.DestinationLocations.FirstOrDefault(p => p.Id == selectedDestinationLocationId);
			
			// if no location is selected, select the first one
			if(this.DocumentModel.DestinationLocation == null && this.DestinationLocations.Count() > 0)
			{
				this.DocumentModel.DestinationLocation = this.DestinationLocations.FirstOrDefault();
			}
		});
	}

	/// <summary>
	/// Finds the MS mapping flagged IsInitial and returns the matching instance from
	/// DocumentStatuses so the status selector matches it; throws if no such mapping exists or its
	/// status was filtered out as not selectable.
	/// </summary>
	private DocumentStatus GetInitialDocumentStatus()
	{
		var initialDocumentStatusMapping = this._documentTypeDocumentStatusMappings
			.First(m => m.DocumentTypeId == this._msDocumentType?.Id && m.IsInitial);
		return this.DocumentStatuses
			.First(ds => ds.Id == initialDocumentStatusMapping.DocumentStatusId);
	}
	
	/// <summary>
	/// The finish button shows for any status other than closed, canceled, quality_control or
	/// finished, including when no status is set.
	/// </summary>
	private void RefreshVisibilities()
	{
		this.IsFinishButtonVisible = this.DocumentModel.DocumentStatus?.Code != "closed" && 
		                             this.DocumentModel.DocumentStatus?.Code != "canceled" &&
		                             this.DocumentModel.DocumentStatus?.Code != "quality_control" && 
		                             this.DocumentModel.DocumentStatus?.Code != "finished";
	}
	
	/// <summary>
	/// New documents are dated today with the initial status and the terminal's series, taken from
	/// the loaded list so the selector matches.
	/// </summary>
	private void PrepareNewDocument()
	{
		this.DocumentModel = new DocumentModel()
		{
			Date = DateTime.Today,
			LayDate = DateTime.Today,
			DocumentType = this._msDocumentType,
			DocumentStatus = this.GetInitialDocumentStatus(),
			Series = this.Series.FirstOrDefault(s => s.Id == this._terminalSeries.Id)
		};
		this.HandlingUnits.Clear();
		this.IsClosed = false;
		// Subscribing after the model is built keeps the initial assignments from triggering a
		// destination refresh.
		this.DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
		
		this.RefreshVisibilities();
	}
	
	/// <summary>
	/// Copies the current document as an unsaved one, keeping lines with their products and
	/// quantities but emptying every allocation list, so no pallet assignments carry over; date and
	/// status are reset.
	/// </summary>
	private void DuplicateDocument()
	{
		var document = this.DocumentModel.GetDocument();
		document.Id = null;
		foreach (var line in document.DocumentLines ?? new List<DocumentLine>())
		{
			line.DocumentLineAllocations = new List<DocumentLineAllocation>();
		}
		this.DocumentModel = new DocumentModel(document);
		this.DocumentModel.Date = DateTime.Today;
		this.DocumentModel.DocumentStatus = this.GetInitialDocumentStatus();
		this.IsClosed = false;
		this.DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
		
		this.RefreshVisibilities();
	}

	/// <summary>
	/// Loads the document with its lines, allocations and related entities, then rebinds series,
	/// locations and status to instances from the view's lists by id so the selectors show them.
	/// </summary>
	public async Task LoadDocumentAsync(Guid documentId)
	{
		this.IsEditMode = true;
		
		var documentIncludePropertyNames = new string[]
		{
			"DocumentType", 
			"DocumentStatus",
			"DestinationLocation",
			"OriginLocation",
			"DocumentLines",
			"DocumentLines.Product",
			"DocumentLines.Product.ProductType",
			"DocumentLines.Product.StockTrackingType",
			"DocumentLines.UOM",
			"DocumentLines.DocumentLineAllocations", 
			"DocumentLines.DocumentLineAllocations.DestinationHandlingUnit",
			"DocumentLines.DocumentLineAllocations.Lot",
			"DocumentLines.DocumentLineAllocations.OriginHandlingUnit",
			"DocumentLines.DocumentLineAllocations.OriginLocation",
			"DocumentLines.DocumentLineAllocations.Product",
			"DocumentLines.DocumentLineAllocations.Product.ProductType",
			"DocumentLines.DocumentLineAllocations.Product.StockTrackingType",
			"DocumentLines.DocumentLineAllocations.UOM"
		};

		var document = await this._documentService.FindByIdAsync(documentId, documentIncludePropertyNames);		
		// A missing document or one without a lines collection throws, ending in the catch of
		// InitializeAsync or of the calling command.
		if(document == null)
			throw new Exception("Documento não encontrado");
		if (document.DocumentLines == null)
			throw new Exception("Documento sem linhas");

		// Setup Document Model
		this.DocumentModel = new DocumentModel(document);
		// Documents without a lay date show the document date instead.
		this.DocumentModel.LayDate = this.DocumentModel.LayDate ?? this.DocumentModel.Date;
		this.DocumentModel.Series = this.Series.FirstOrDefault(s => s.Id == this.DocumentModel.SeriesId);
		this.DocumentModel.OriginLocation = this.OriginLocations.FirstOrDefault(l => l.Id == this.DocumentModel.OriginLocationId);
		// Destinations depend on the origin just set, so they are refreshed before the stored
		// destination is matched.
		await this.RefreshDestinationLocations();
		this.DocumentModel.DestinationLocation = this.DestinationLocations.FirstOrDefault(l => l.Id == this.DocumentModel.DestinationLocationId);
		// A status not offered as selectable is added to the list so the current value can still
		// be displayed.
		if (this.DocumentModel.DocumentStatus != null)
		{
			var selectedDocumentStatus = this.DocumentStatuses.FirstOrDefault(ds => ds.Id == this.DocumentModel.DocumentStatusId);
			if (selectedDocumentStatus == null)
				this.DocumentStatuses.Add(this.DocumentModel.DocumentStatus);
			else
				this.DocumentModel.DocumentStatus = selectedDocumentStatus;
		}

		// Setup HandlingUnit collection
		var handlingUnitIds = document.DocumentLines.SelectMany(dl => dl.DocumentLineAllocations ?? new List<DocumentLineAllocation>()).Where(dla => dla.DestinationHandlingUnitId.HasValue).Select(dla => dla.DestinationHandlingUnitId.Value).ToList();
		// Only handling units referenced as destinations by this document's allocations are loaded
		// into the collection.
		var handlingUnits = await this._handlingUnitService.GetByIdsAsync(handlingUnitIds);
		this.HandlingUnits.Clear();
		foreach (var hu in handlingUnits)
			this.HandlingUnits.Add(hu);

		// Throws if the status has no mapping for the MS type; otherwise its IsFinal flag makes
		// the document read-only.
		var documentStatusMapping = this._documentTypeDocumentStatusMappings.First(m => m.DocumentStatusId == this.DocumentModel.DocumentStatusId && m.DocumentTypeId == this._msDocumentType?.Id);
		this.IsClosed = documentStatusMapping.IsFinal;
		// Subscribing last keeps the assignments above from starting another destination refresh.
		this.DocumentModel.PropertyChanged += DocumentModel_PropertyChanged;
		
		this.RefreshVisibilities();
	}

	/// <summary>
	/// A change of origin re-queries destinations without awaiting, so the list updates after the
	/// handler returns.
	/// </summary>
	private void DocumentModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(DocumentModel.OriginLocation))
		{
			this.RefreshDestinationLocations();
		}
	}
	
	/// <summary>
	/// Returns false with no selected line or no origin. A blank reference opens product search, an
	/// unchanged reference keeps the current product, and any other reference is looked up, with an
	/// unknown one returning false.
	/// </summary>
	public async Task<bool> OnReferenceLostFocus()
	{
		if (this.SelectedLine == null)
			return false;
		if (this.DocumentModel.OriginLocation == null)
			return false;

		if (string.IsNullOrWhiteSpace(this.SelectedLine.ProductReference))
		{
			var productSearchDialog = new ProductSearchWindow(null, null);
			if (productSearchDialog.ShowDialog() != true || productSearchDialog.Result == null)
				return false;
			
			await this.LoadProduct(this.SelectedLine, productSearchDialog.Result.Id.Value);
			return true;
		}
		
		if (this.SelectedLine.ProductReference == this.SelectedLine.Product?.Reference)
			return true;
		
		var product = await this._productService.FindByReferenceAsync(this.SelectedLine.ProductReference, new[] { "UOM" });
		if (product == null)
			return false;
		
		await this.LoadProduct(this.SelectedLine, product.Id.Value);
		return true;
	}
	
	/// <summary>
	/// Loads the product with its related data and replaces all existing allocations, including any
	/// pallet assignments, with one allocation carrying the header destination, the product and the
	/// line's quantity and UOM.
	/// </summary>
	public async Task LoadProduct(DocumentLineModel documentLine, Guid productId)
	{
		var includeAll = new [] {"EggProductionSystem", "UOM", "ProductType", "StockTrackingType"};
		var product = await this._productService.FindByIdAsync(productId, includeAll);
		documentLine.Product = product;
		documentLine.DocumentLineAllocations.Clear();
		documentLine.DocumentLineAllocations.Add(new DocumentLineAllocationModel()
		{
			DestinationLocation = this.DocumentModel.DestinationLocation, Product = product, Quantity = documentLine.Quantity, UOM = documentLine.UOM
		});

		this.OnPropertyChanged(nameof(CanChangePavillion));
	}

	/// <summary>
	/// Called at the end of a line's input; adds and selects a fresh line and always reports
	/// success.
	/// </summary>
	public async Task<bool> OnEndOfLine()
	{
		await this.AddLine();
		return true;
	}
}
