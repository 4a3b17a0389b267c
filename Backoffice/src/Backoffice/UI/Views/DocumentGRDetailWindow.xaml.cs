/*
 * Connects grid cell events to the view model. Each handler first commits the cell's text to its
 * line through DocumentLinesGrid. Quantity focus loss then runs a command synchronously, reference
 * focus loss awaits the view model's lookup, and Enter on the last document line awaits its
 * end-of-line step.
 */
using System.Windows;
using System.Windows.Input;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The egg collection (GR) screen: hosts <see cref="DocumentGRDetailVM"/> and closes when it asks.
/// </summary>
public partial class DocumentGRDetailWindow : Window
{
    private readonly DocumentGRDetailVM _vm;

    public DocumentGRDetailWindow(Guid? documentId = null)
    {
        InitializeComponent();
        _vm = new DocumentGRDetailVM(documentId);
        _vm.RequestClose += Close;
        DataContext = _vm;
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
        // The commit must come before the command runs, or it would read the quantity from before
        // the edit.
        _vm.QuantityLostFocusCommand.Execute(null);
    }

    private async void Quantity_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (DocumentLinesGrid.IsEndOfLine(sender, e, _vm.DocumentModel.DocumentLines))
        {
            await _vm.OnEndOfLine();
        }
    }
}
