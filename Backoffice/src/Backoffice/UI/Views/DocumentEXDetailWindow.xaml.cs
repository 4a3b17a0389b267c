/*
 * Routes grid cell events to the view model. Every handler first pushes the cell's text into its
 * line through DocumentLinesGrid, so the view model reads what was typed. Quantity focus loss runs
 * a command synchronously, while reference focus loss and Enter on the last line await async view
 * model steps. The end-of-line check looks at the view model's Lines collection rather than a
 * document model.
 */
using System.Windows;
using System.Windows.Input;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The shipment (EX) screen: hosts <see cref="DocumentEXDetailVM"/> and closes when it asks.
/// </summary>
public partial class DocumentEXDetailWindow : Window
{
    private readonly DocumentEXDetailVM _vm;

    public DocumentEXDetailWindow(Guid? documentId = null)
    {
        InitializeComponent();
        _vm = new DocumentEXDetailVM(documentId);
        _vm.RequestClose += Close;
        DataContext = _vm;
    }

    private void CustomerSearch_Click(object sender, RoutedEventArgs e)
    {
        var customerSearchWindow = new CustomerSearchWindow { Owner = this };
        if (customerSearchWindow.ShowDialog() == true)
        {
            // The chosen customer goes to SelectedCustomer on the view model, and only on a true
            // dialog result.
            _vm.SelectedCustomer = customerSearchWindow.Result;
        }
    }

    private void Lines_GotFocus(object sender, RoutedEventArgs e) => DocumentLinesGrid.Select(sender, e);

    private async void Reference_LostFocus(object sender, RoutedEventArgs e)
    {
        DocumentLinesGrid.Commit(sender);
        await _vm.OnReferenceLostFocus();
    }

    private void Quantity_LostFocus(object sender, RoutedEventArgs e)
    {
        DocumentLinesGrid.Commit(sender);
        // Passing null as the parameter; the committed line is reached through the view model's
        // own state.
        _vm.QuantityLostFocusCommand.Execute(null);
    }

    private async void Quantity_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (DocumentLinesGrid.IsEndOfLine(sender, e, _vm.Lines))
        {
            await _vm.OnEndOfLine();
        }
    }
}
