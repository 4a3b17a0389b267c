/*
 * Connects the grid cells to the view model. Focus on a cell selects its line, and losing focus on
 * a reference cell first pushes the typed text into the line through DocumentLinesGrid so the view
 * model reads the new value. Enter in the last line's quantity cell commits that cell and then
 * runs the view model's end-of-line step.
 */
using System.Windows;
using System.Windows.Input;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The customer order (EC) screen: hosts <see cref="DocumentECDetailVM"/> and closes when it asks.
/// </summary>
public partial class DocumentECDetailWindow : Window
{
    private readonly DocumentECDetailVM _vm;

    public DocumentECDetailWindow(Guid? documentId = null)
    {
        InitializeComponent();
        _vm = new DocumentECDetailVM(documentId);
        _vm.RequestClose += Close;
        DataContext = _vm;
    }

    private void CustomerSearch_Click(object sender, RoutedEventArgs e)
    {
        var customerSearchWindow = new CustomerSearchWindow { Owner = this };
        // The customer changes only when the search dialog closes with true; cancelling keeps the
        // current one, and a true result with no selection would set null.
        if (customerSearchWindow.ShowDialog() == true)
        {
            _vm.DocumentModel.Customer = customerSearchWindow.Result;
        }
    }

    private void Lines_GotFocus(object sender, RoutedEventArgs e) => DocumentLinesGrid.Select(sender, e);

    private async void Reference_LostFocus(object sender, RoutedEventArgs e)
    {
        DocumentLinesGrid.Commit(sender);
        await _vm.OnReferenceLostFocus();
    }

    private async void Quantity_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (DocumentLinesGrid.IsEndOfLine(sender, e, _vm.DocumentModel.DocumentLines))
        {
            await _vm.OnEndOfLine();
        }
    }
}
