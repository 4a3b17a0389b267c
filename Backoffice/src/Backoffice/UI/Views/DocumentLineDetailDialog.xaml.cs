/*
 * Every constructor argument is passed unchanged to a new line detail view model. The view model's
 * close request becomes this dialog's outcome: the line it hands back becomes Result, and its ok
 * flag becomes DialogResult. Stock item focus loss goes to an async view model handler.
 */
using System.Windows;
using Backoffice.UI.ViewModels;
using Shared.Data.Entities;
using Shared.Data.Enums;

namespace Backoffice.UI.Views;

/// <summary>
/// Edits the allocations (lots, pallets, stock taken) of one document line; the result is the edited line.
/// </summary>
public partial class DocumentLineDetailDialog : Window
{
    private readonly DocumentLineDetailVM _viewModel;

    public DocumentLineDetailDialog(OperationType operationType, bool isViewMode, Series series, DocumentLine documentLine, List<HandlingUnit> handlingUnits, DateTime? layDate = null, string? eggProducerCode = null, Location? originLocation = null, bool movesPackages = false)
    {
        InitializeComponent();
        _viewModel = new DocumentLineDetailVM(operationType, isViewMode, series, documentLine, handlingUnits, layDate, eggProducerCode, originLocation, movesPackages);
        _viewModel.RequestClose += ViewModel_RequestClose;
        DataContext = _viewModel;
    }

    public DocumentLine? Result { get; private set; }

    private void ViewModel_RequestClose(bool ok, DocumentLine? line)
    {
        // Set before DialogResult, because that assignment closes the dialog and the caller reads
        // Result as soon as ShowDialog returns.
        Result = line;
        // WPF throws InvalidOperationException if DialogResult is set on a window shown with Show,
        // so this dialog must be opened with ShowDialog.
        DialogResult = ok;
    }

    private async void StockItem_LostFocus(object sender, RoutedEventArgs e)
    {
        await _viewModel.OnStockItemLostFocus();
    }
}
