/*
 * Backs a dialog for editing how one document line is split into allocations, each with a
 * quantity, unit, lot and origin or destination handling unit. The constructor stores its
 * arguments, resolves services from the ServiceLocator and starts InitializeAsync without awaiting
 * it. InitializeAsync loads reference data, checks the arguments each operation type needs, sets
 * which fields are visible or read-only, and wraps the line in a DocumentLineModel. Commands then
 * add, pack or remove allocations. Save validates the allocations, copies lot data onto them and
 * raises RequestClose with the rebuilt line; Cancel and any initialization error raise it with
 * false and null.
 */
using System.Collections.ObjectModel;
using Backoffice.UI.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Enums;
using Shared.DI.Infrastructure;
using Shared.Interfaces;
using System.Windows;
using Shared.Client.Enums;
using Shared.Client.Models;
using Shared.Data.Filters;
using Shared.Services;

namespace Backoffice.UI.ViewModels;

public partial class DocumentLineDetailVM : ObservableObject
{
    #region Constructor

    private readonly IHandlingUnitTypeService _handlingUnitTypeService;
    private readonly IInventoryService _inventoryService;
    private readonly ILogger<DocumentLineDetailVM> _logger;
    private readonly ILotTypeService _lotTypeService;
    private readonly IMessageDialogManager _messageDialogManager;
    private readonly IUOMService _uomService;
    private readonly DocumentLine _documentLine;
    /// <summary>
    /// These three are only set inside InitializeAsync, so AddDocumentLineAllocation and
    /// PackDocumentLineAllocation depend on initialization having reached them.
    /// </summary>
    private LotType _hatcheryLotType;
    private LotType _purchaseLotType;
    private HandlingUnitType _palletHandlingUnitType;
    private readonly OperationType _operationType;
    private readonly Series _series;
    /// <summary>
    /// Required for Production, Change and ReceptionEgg; OnStockItemLostFocus uses it as the
    /// location filter for the stock search.
    /// </summary>
    private readonly Location? _originLocation;

    //Construtor para criar e editar
    public DocumentLineDetailVM(OperationType operationType, bool isViewMode, Series series, DocumentLine documentLine, List<HandlingUnit> handlingUnits, DateTime? layDate = null, string? eggProducerCode = null, Location? originLocation = null, bool movesPackages = false)
    {
        _operationType = operationType;
        IsViewMode = isViewMode;
        _series = series;
        _documentLine = documentLine;
        // After initialization this same list is exposed as HandlingUnits, so units added later by
        // Pack or the stock search also appear in the caller's list.
        _handlingUnits = handlingUnits;
        _layDate = layDate;
        _eggProducerCode = eggProducerCode;
        _originLocation = originLocation;
        _movesPackages = movesPackages;
        
        _handlingUnitTypeService = ServiceLocator.GetRequiredService<IHandlingUnitTypeService>();
        _inventoryService = ServiceLocator.GetRequiredService<IInventoryService>();
        _logger = ServiceLocator.GetRequiredService<ILogger<DocumentLineDetailVM>>();
        _lotTypeService = ServiceLocator.GetRequiredService<ILotTypeService>();
        _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
        _uomService = ServiceLocator.GetRequiredService<IUOMService>();

        // Not awaited: the constructor returns at the first await inside InitializeAsync, and any
        // failure is handled in its own catch block rather than thrown to the caller.
        InitializeAsync();
    }

    /// <summary>
    /// Each step here can throw, whether from a missing reference record, a missing argument or an
    /// unsupported operation type, and every such throw ends in the catch block, which closes the
    /// dialog.
    /// </summary>
    private async Task InitializeAsync()
    {
        try
        {
            var handlingUnitTypes = await _handlingUnitTypeService.GetAllAsync();
            // First throws when no handling unit type has the pallet code;
            // PackDocumentLineAllocation needs this type for every unit it creates.
            _palletHandlingUnitType = handlingUnitTypes.First(hut => hut.Code == HandlingUnitType.Pallet);

            _lotTypes = await _lotTypeService.GetAllAsync();

            var uoms = await _uomService.GetAllAsync();
            // The bound collection instance is kept and refilled, so the view receives each added
            // item.
            Uoms.Clear();
            foreach (var uom in uoms)
            {
                Uoms.Add(uom);
            }

            // Both lot types must exist: the hatchery type is used for ReceptionEgg allocations
            // and the purchased type for all others.
            _hatcheryLotType = _lotTypes.First(lt => lt.Code == "hatchery");
            _purchaseLotType = _lotTypes.First(lt => lt.Code == "purchased");

            if (_operationType is OperationType.Production or OperationType.Change or OperationType.ReceptionEgg)
            {
                if (_originLocation == null)
                {
                    throw new ArgumentNullException("Erro Interno - Parametro em falta (_originLocation)");
                }
            }

            if (_operationType == OperationType.ReceptionEgg)
            {
                if (_layDate == null || _eggProducerCode == null)
                {
                    throw new ArgumentNullException("Erro Interno - Parametro em falta (_layDate is null || _eggProducerCode)");
                }
            }
            
            // The lay date field is shown only for products whose type code is rawegg, whatever
            // the operation type.
            LayDateVisibility = Visibility.Collapsed;
            if (_documentLine.Product.ProductType.Code == "rawegg")
            {
                LayDateVisibility = Visibility.Visible;
            }

            // Only LotVisibility is reset here; the other visibility flags keep their Collapsed
            // defaults unless a case sets them. For example, MoveFlockInventory shows the lot and
            // stock item fields but leaves the destination handling unit hidden.
            LotVisibility = Visibility.Collapsed;
            switch (_operationType)
            {
                case OperationType.Reception:

                    DestinationHandlingUnitVisibility = Visibility.Visible;
                    LotVisibility = _documentLine.Product.StockTrackingType.Code == "lot" ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case OperationType.Production:
                    StockItemVisibility = Visibility.Visible;
                    DestinationHandlingUnitVisibility = Visibility.Visible;
                    break;

                case OperationType.Change:
                    StockItemVisibility = Visibility.Visible;
                    DestinationHandlingUnitVisibility = Visibility.Visible;
                    break;

                case OperationType.Selling:
                    StockItemVisibility = Visibility.Visible;
                    DestinationHandlingUnitVisibility = Visibility.Visible;
                    break;

                case OperationType.ReceptionEgg:
                    LotVisibility = Visibility.Visible;
                    IsLotReadonly = true;
                    IsLayDateReadonly = true;
                    DestinationHandlingUnitVisibility = Visibility.Visible;
                    break;

                case OperationType.MoveFlockInventory:
                    IsLotReadonly = true;
                    LotVisibility = Visibility.Visible;
                    StockItemVisibility = Visibility.Visible;
                    break;

                // Any operation type without a case (for example one added to the enum later)
                // lands in the catch block, so the dialog closes.
                default:
                    throw new ArgumentOutOfRangeException("_operationType", _operationType, null);
            }

            // Swaps each allocation's destination unit for the instance in _handlingUnits with the
            // same LabelCode, so allocations and the HandlingUnits list share objects; First
            // throws if a label has no match.
            foreach (var documentLineAllocation in _documentLine.DocumentLineAllocations ?? [])
            {
                if (documentLineAllocation.DestinationHandlingUnit != null)
                {
                    documentLineAllocation.DestinationHandlingUnit = _handlingUnits.First(hu => hu.LabelCode == documentLineAllocation.DestinationHandlingUnit.LabelCode);
                }
            }

            DocumentLine = new DocumentLineModel(_documentLine);
            HandlingUnits = _handlingUnits;
            // For example, OrderedQuantity 12 with a unit named kg gives "12 kg"; with no unit it
            // gives "12 " with a trailing space.
            RequestedQuantityString = $"{DocumentLine.OrderedQuantity} {DocumentLine.UOM?.Name}";
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Erro ao inicializar DocumentLineDetailVM");
            _messageDialogManager.Show(e.Message, "Erro interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            // False with no line tells the listener nothing is to be saved.
            RequestClose?.Invoke(false, null);
        }
    }
    #endregion

    #region Form Events OnXpto

    /// <summary>
    /// Returns false when nothing is selected or the search is cancelled, and true without opening
    /// a dialog when the allocation already has an origin location.
    /// </summary>
    public async Task<bool> OnStockItemLostFocus()
    {
        if (SelectedDocumentLineAllocation == null)
        {
            return false;
        }

        if (SelectedDocumentLineAllocation.OriginLocation != null)
        {
            return true;
        }

        // The modal search is limited to the origin location passed in and to this line's product.
        var stockLevelSearchWindow = new StockLevelSearchWindow(new InventoryFilter { LocationId = _originLocation!.Id!.Value, ProductId = DocumentLine.ProductId!.Value });
        bool? dialogResult = stockLevelSearchWindow.ShowDialog();
        var stockLevel = stockLevelSearchWindow.Result;

        if (dialogResult is not true || stockLevel == null)
        {
            return false;
        }

        //Preencher os dados
        SelectedDocumentLineAllocation.OriginLocation = stockLevel.Location;
        SelectedDocumentLineAllocation.Lot = stockLevel.Lot;
        SelectedDocumentLineAllocation.OriginHandlingUnit = stockLevel.HandlingUnit;
        SelectedDocumentLineAllocation.UOM = stockLevel.UOM;

        //Adiciona o stock a sair a lista para poder ser escolhido como Destination
        if (_movesPackages && stockLevel.HandlingUnit != null)
        {
            // When packages move, all stock in the chosen unit is read; only a unit holding
            // exactly one stock level is taken whole. For example, a pallet holding two stock
            // levels leaves the destination and quantity unchanged.
            var stockLevels = await _inventoryService.GetStockLevelsAsync(new InventoryFilter { HandlingUnitId = stockLevel.HandlingUnit.Id });
            if (stockLevels.Count == 1)
            {
                HandlingUnits.Add(stockLevel.HandlingUnit);

                SelectedDocumentLineAllocation.DestinationHandlingUnit = stockLevel.HandlingUnit;
                SelectedDocumentLineAllocation.DestinationHandlingUnitId = stockLevel.HandlingUnit.Id;
                SelectedDocumentLineAllocation.Quantity = stockLevels[0].Quantity;
            }
        }

        return true;
    }
    #endregion

    #region Validations
    /// <summary>
    /// Checks allocations in order and stops at the first failure, showing one warning; an empty
    /// allocation list passes.
    /// </summary>
    protected bool Validate()
    {
        foreach (var dla in DocumentLine.DocumentLineAllocations)
        {
            if (dla.Quantity <= 0)
            {
                _messageDialogManager.Show("Linhas com Quantidade inválida ou vazia", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Warning);
                return false;
            }

            if (dla.UOM == null)
            {
                _messageDialogManager.Show("Linhas com Unidade inválida ou vazia", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Warning);
                return false;
            }

            if (DocumentLine.Product.StockTrackingType.Code == "lot")
            {
                if (dla.Lot is null || string.IsNullOrWhiteSpace(dla.Lot.Code))
                {
                    _messageDialogManager.Show("Linhas com Lote inválido ou vazio", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Warning);
                    return false;
                }
            }

            if (DocumentLine.Product.ProductType.Code == "rawegg")
            {
                // Producer code and lay date are read from the allocation's Lot, not from its own
                // fields; Save copies them from the lot afterwards.
                if (string.IsNullOrWhiteSpace(dla.Lot?.EggProducerCode))
                {
                    _messageDialogManager.Show("Linhas com Código de Produtor inválido ou vazio", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Warning);
                    return false;
                }

                if (dla.Lot?.LayDate == null)
                {
                    _messageDialogManager.Show("Linhas com Data de Postura inválida ou vazia", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Warning);
                    return false;
                }
            }
        }
        return true;
    }

    #endregion

    #region Buttons

    [RelayCommand]
    private void AddDocumentLineAllocation()
    {
        // The new allocation defaults to what is still unallocated. For example, 100 ordered with
        // 30 and 50 allocated gives 20, while 120 allocated gives 0, which Validate would then
        // reject.
        double requestedQuantity = DocumentLine.OrderedQuantity;
        double allocatedQuantity = DocumentLine.DocumentLineAllocations.Sum(a => a.Quantity);
        double missingQuantity = Math.Max(requestedQuantity - allocatedQuantity, 0);
        var dla = new DocumentLineAllocationModel
        {
            Product = DocumentLine.Product,
            Quantity = missingQuantity,
            UOM = DocumentLine.UOM
        };

        if (_operationType == OperationType.ReceptionEgg)
        {
            dla.LayDate = _layDate!.Value;
            dla.EggProducerCode = _eggProducerCode;

            // ReceptionEgg allocations get a hatchery lot built from the lay date and producer
            // code passed to the constructor; all other types get a new purchased lot for this
            // series and product.
            dla.Lot = LotHelperService.CreateHatcheryLot(_hatcheryLotType, _series, DocumentLine.Product, _layDate.Value, _eggProducerCode);
        }
        else
        {
            dla.Lot = new Lot() { LotType = _purchaseLotType, Series = _series, Product = DocumentLine.Product };
        }

        if (DocumentLine.Product?.ProductType?.Code == "rawegg")
        {
            // For raw egg products outside ReceptionEgg this lay date can be null, so the user or
            // the lot must supply it before Validate passes.
            dla.LayDate = _layDate;
        }

        DocumentLine.DocumentLineAllocations.Add(dla);

        // Changing the selection re-evaluates the Remove and Pack commands through
        // NotifyCanExecuteChangedFor.
        SelectedDocumentLineAllocation = dla;
    }

    [RelayCommand(CanExecute = nameof(CanPackDocumentLineAllocation))]
    public void PackDocumentLineAllocation()
    {
        if (SelectedDocumentLineAllocation == null)
        {
            return;
        }

        // Also guards direct calls, since this method is public.
        if (SelectedDocumentLineAllocation.DestinationHandlingUnit != null)
        {
            _messageDialogManager.Show("Já paletizado", "Erro Validação", MessageDialogButton.OK, MessageDialogIcon.Warning);
            return;
        }

        // Numbers continue from the highest Counter among units without an Id, so saved units are
        // ignored; with none the counter is 1. For example, unsaved counters 1 and 3 give 4,
        // labelled SSCC00000004 in Production and PAL0004 otherwise.
        int maxCounter = (HandlingUnits.Where(hu => hu.Id == null).Select(hu => (int?)hu.Counter).Max() ?? 0) + 1;
        string prefix = _operationType == OperationType.Production ? "SSCC" : "PAL";
        string format = _operationType == OperationType.Production ? "D8" : "D4";
        var newPack = new HandlingUnit
        {
            HandlingUnitTypeId = _palletHandlingUnitType.Id,
            Counter = maxCounter,
            LabelCode = prefix + maxCounter.ToString(format)
        };

        //Adicionar ao handlingUnit local e a selectedAdd
        HandlingUnits.Add(newPack);
        // Only the allocation's property changes, not the selection itself, so the Pack command is
        // not re-evaluated here; a repeat click hits the check above.
        SelectedDocumentLineAllocation.DestinationHandlingUnit = newPack;
    }

    public bool CanPackDocumentLineAllocation()
    {
        // Packing is allowed only for a selected allocation with no destination unit yet.
        return SelectedDocumentLineAllocation != null && SelectedDocumentLineAllocation.DestinationHandlingUnit == null;
    }

    [RelayCommand(CanExecute = nameof(CanRemoveDocumentLineAllocation))]
    private void RemoveDocumentLineAllocation()
    {
        if (SelectedDocumentLineAllocation == null)
        {
            return;
        }

        // The selection is left pointing at the removed allocation.
        DocumentLine.DocumentLineAllocations.Remove(SelectedDocumentLineAllocation);
    }

    private bool CanRemoveDocumentLineAllocation()
    {
        return SelectedDocumentLineAllocation != null;
    }

    [RelayCommand]
    private void Save()
    {
        if (Validate() == false)
            return;

        foreach (var docLineAlloc in DocumentLine.DocumentLineAllocations)
        {
            // Overwrites the allocation's own lay date and producer code with the lot's values,
            // including with null when there is no lot.
            docLineAlloc.LayDate = docLineAlloc.Lot?.LayDate;
            docLineAlloc.EggProducerCode = docLineAlloc.Lot?.EggProducerCode;
        }

        var res = DocumentLine.GetDocumentLine();
        // The line is rebuilt from the edited model and passed back with true.
        RequestClose?.Invoke(true, res);
    }

    [RelayCommand]
    private void Cancel()
    {
        RequestClose?.Invoke(false, null);
    }

    #endregion

    #region Properties
    private readonly bool _movesPackages;
    private readonly DateTime? _layDate;
    private readonly string? _eggProducerCode;

    /// <summary>
    /// The flag says whether to keep the result: true with the rebuilt line from Save, or false
    /// with null from Cancel and initialization failure.
    /// </summary>
    public event Action<bool, DocumentLine?>? RequestClose;

    [ObservableProperty]
    private DocumentLineModel documentLine;

    /// <summary>
    /// Starts as an empty list and is replaced in InitializeAsync by the constructor's list.
    /// </summary>
    [ObservableProperty]
    private List<HandlingUnit> handlingUnits = new();
    private List<HandlingUnit> _handlingUnits = new();

    private List<LotType> _lotTypes = new();
    
    [ObservableProperty]
    private ObservableCollection<UOM> uoms = new();
    
    /// <summary>
    /// Drives the CanExecute state of the Remove and Pack commands.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RemoveDocumentLineAllocationCommand), nameof(PackDocumentLineAllocationCommand))]
    private DocumentLineAllocationModel? selectedDocumentLineAllocation;

    [ObservableProperty]
    private string? requestedQuantityString = string.Empty;

    [ObservableProperty]
    private Visibility layDateVisibility = Visibility.Collapsed;
    
    [ObservableProperty]
    private Visibility stockItemVisibility = Visibility.Collapsed;
    
    [ObservableProperty]
    private Visibility lotVisibility = Visibility.Collapsed;

    [ObservableProperty]
    private Visibility destinationHandlingUnitVisibility = Visibility.Collapsed;

    [ObservableProperty]
    private bool isViewMode;

    /// <summary>
    /// Set for ReceptionEgg and MoveFlockInventory, where the lot comes from the lay date and
    /// producer code or from the flock stock.
    /// </summary>
    [ObservableProperty]
    private bool isLotReadonly;

    /// <summary>
    /// Set only for ReceptionEgg, where the lay date comes from the constructor argument.
    /// </summary>
    [ObservableProperty]
    private bool isLayDateReadonly;

    #endregion
}
