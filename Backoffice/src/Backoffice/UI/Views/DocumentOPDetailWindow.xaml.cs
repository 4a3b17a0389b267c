using System.Windows;
using System.Windows.Input;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The production order (OP) screen: hosts <see cref="DocumentOPDetailVM"/> and closes when it asks.
/// </summary>
public partial class DocumentOPDetailWindow : Window
{
    private readonly DocumentOPDetailVM _vm;

    public DocumentOPDetailWindow(Guid? documentId = null)
    {
        InitializeComponent();
        _vm = new DocumentOPDetailVM(documentId);
        _vm.RequestClose += Close;
        DataContext = _vm;
    }

    /// <summary>
    /// The product to produce, searched with the view model's filter (products with a BOM) and includes.
    /// </summary>
    private void ProductSearch_Click(object sender, RoutedEventArgs e)
    {
        var productSearchWindow = new ProductSearchWindow(_vm.ProductFilter, _vm.ProductIncludes) { Owner = this };
        if (productSearchWindow.ShowDialog() == true && productSearchWindow.Result != null)
        {
            _vm.SelectedProduct = productSearchWindow.Result;
        }
    }

    private void Lines_GotFocus(object sender, RoutedEventArgs e) => DocumentLinesGrid.Select(sender, e);

    private async void Reference_LostFocus(object sender, RoutedEventArgs e)
    {
        DocumentLinesGrid.Commit(sender);
        await _vm.OnReferenceLostFocus();
    }

    private async void ByproductReference_LostFocus(object sender, RoutedEventArgs e)
    {
        DocumentLinesGrid.Commit(sender);
        await _vm.OnByproductReferenceLostFocus();
    }

    private async void Quantity_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (DocumentLinesGrid.IsEndOfLine(sender, e, _vm.ComponentLines))
        {
            await _vm.OnEndOfLine();
        }
    }
}
