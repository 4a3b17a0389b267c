/*
 * Hands the view model this window and the close hook, then routes grid cell events to it. The
 * supplier search result is written straight to the document model. Each cell handler commits the
 * typed text to its line before calling the view model, and Enter on the last line's quantity runs
 * the end-of-line step.
 */
using System.Windows;
using System.Windows.Input;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The goods receipt (RM) screen: hosts <see cref="DocumentRMDetailVM"/>, owns its dialogs and closes when it asks.
/// </summary>
public partial class DocumentRMDetailWindow : Window
{
    private readonly DocumentRMDetailVM _vm;

    public DocumentRMDetailWindow(Guid? documentId = null)
    {
        InitializeComponent();
        _vm = new DocumentRMDetailVM(documentId);
        _vm.RequestClose += Close;
        // Assigned before DataContext, so the window reference exists before bindings reach the
        // view model.
        _vm.Window = this;
        DataContext = _vm;
    }

    private void SupplierSearch_Click(object sender, RoutedEventArgs e)
    {
        // SupplierProductTypes is requested so that the chosen supplier arrives with its product
        // types loaded.
        var supplierSearchWindow = new SupplierSearchWindow(null, ["SupplierProductTypes"]) { Owner = this };
        if (supplierSearchWindow.ShowDialog() == true)
        {
            // Set only on a true result; cancelling keeps the current supplier.
            _vm.DocumentModel.Supplier = supplierSearchWindow.Result;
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
