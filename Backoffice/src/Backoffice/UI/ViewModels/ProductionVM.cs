/*
 * LoadAsync fills the egg production system list from the service and selects the first entry. The
 * add-product command opens a modal picker for the selected system and appends its result to
 * Products. The selection drives whether the command is enabled, so nothing can be added until
 * LoadAsync has found at least one system.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Wpf.Models;
using Shared.Client.Wpf.Windows;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.UI.ViewModels;

/// <summary>
/// The production screen: products put into production for an egg production system, each chosen
/// in <see cref="ProductionAddProductWindow"/>.
/// </summary>
public partial class ProductionVM : ObservableObject
{
    private readonly IEggProductionSystemService _eggProductionSystemService;
    private readonly IMessageDialogManager _messageDialogManager;

    public ObservableCollection<EggProductionSystem> EggProductionSystems { get; } = new();

    /// <summary>
    /// Each change raises CanExecuteChanged on AddProductCommand, so bound buttons enable or
    /// disable as the selection moves; null disables them.
    /// </summary>
    [ObservableProperty, NotifyCanExecuteChangedFor(nameof(AddProductCommand))]
    private EggProductionSystem? selectedEggProductionSystem;

    public ObservableCollection<ProductionProductModel> Products { get; } = new();

    public ProductionVM(IEggProductionSystemService eggProductionSystemService, IMessageDialogManager messageDialogManager)
    {
        _eggProductionSystemService = eggProductionSystemService;
        _messageDialogManager = messageDialogManager;
    }

    /// <summary>
    /// Appends to the existing collection without clearing it first. The service call completes
    /// before any item is added, so a failure there leaves the list unchanged and is shown as an
    /// error dialog instead of being thrown.
    /// </summary>
    public async Task LoadAsync()
    {
        try
        {
            foreach (var eggProductionSystem in await _eggProductionSystemService.GetAllAsync())
            {
                EggProductionSystems.Add(eggProductionSystem);
            }
            // Null when the service returned no systems, which keeps the add command disabled.
            SelectedEggProductionSystem = EggProductionSystems.FirstOrDefault();
        }
        catch (Exception ex)
        {
            _messageDialogManager.Show(ex.Message, "Erro interno", MessageDialogButton.OK, MessageDialogIcon.Error);
        }
    }

    [RelayCommand(CanExecute = nameof(CanAddProduct))]
    private void AddProduct()
    {
        // The null-forgiving operator relies on the command being enabled only while a system is
        // selected.
        var addProductWindow = new ProductionAddProductWindow(SelectedEggProductionSystem!);
        // A cancelled dialog, or one that closes with a null Result, adds nothing.
        if (addProductWindow.ShowDialog() == true && addProductWindow.Result != null)
        {
            Products.Add(addProductWindow.Result);
        }
    }

    private bool CanAddProduct() => SelectedEggProductionSystem != null;
}
