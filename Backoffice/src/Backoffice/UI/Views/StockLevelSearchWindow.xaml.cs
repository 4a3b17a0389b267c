/*
 * When the window loads, asks the inventory service for the stock levels that match the filter and
 * appends each one to the bound StockLevels collection. There is no text search. Load errors are
 * shown in a message box and are not raised further. Select is enabled only while a row is
 * selected; it stores that row in Result and closes the dialog.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.DI.Infrastructure;
using Shared.Interfaces;

namespace Backoffice.UI.Views;

/// <summary>
/// Picks one stock row (location, lot, pallet) among those the filter gives.
/// </summary>
[ObservableObject]
public partial class StockLevelSearchWindow : Window
{
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SelectCommand))]
    private StockLevel? selectedStockLevel;

    public StockLevelSearchWindow(InventoryFilter filter)
    {
        InitializeComponent();
        DataContext = this;
        Loaded += async (sender, e) =>
        {
            try
            {
                foreach (var stockLevel in await ServiceLocator.GetRequiredService<IInventoryService>().GetStockLevelsAsync(filter))
                {
                    // The items are added on the UI thread, because the Loaded handler resumes
                    // there after the await.
                    StockLevels.Add(stockLevel);
                }
            }
            catch (Exception ex)
            {
                ServiceLocator.GetRequiredService<IMessageDialogManager>().Show(ex.Message, "Erro interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        };
    }

    public StockLevel? Result { get; private set; }

    public ObservableCollection<StockLevel> StockLevels { get; } = new();

    [RelayCommand(CanExecute = nameof(CanSelect))]
    private void Select()
    {
        Result = SelectedStockLevel;
        // Closing through DialogResult requires the window to have been opened with ShowDialog.
        DialogResult = true;
    }

    private bool CanSelect() => SelectedStockLevel != null;
}
