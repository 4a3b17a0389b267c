/*
 * Routes grid cell events to the view model after committing the edited cell's text to its line.
 * Reference focus loss awaits the view model's lookup, and Enter in the last document line's
 * quantity awaits its end-of-line step.
 */
using System.Windows;
using System.Windows.Input;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The supplier order (RF) screen: hosts <see cref="DocumentRFDetailVM"/> and closes when it asks.
/// </summary>
public partial class DocumentRFDetailWindow : Window
{
    private readonly DocumentRFDetailVM _vm;

    public DocumentRFDetailWindow(Guid? documentId = null)
    {
        InitializeComponent();
        _vm = new DocumentRFDetailVM(documentId);
        _vm.RequestClose += Close;
        DataContext = _vm;
    }

    private void Lines_GotFocus(object sender, RoutedEventArgs e) => DocumentLinesGrid.Select(sender, e);

    private async void Reference_LostFocus(object sender, RoutedEventArgs e)
    {
        DocumentLinesGrid.Commit(sender);
        await _vm.OnReferenceLostFocus();
    }

    private async void Quantity_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // IsEndOfLine commits the cell itself, so the new quantity is already on the line when
        // OnEndOfLine runs.
        if (DocumentLinesGrid.IsEndOfLine(sender, e, _vm.DocumentModel.DocumentLines))
        {
            await _vm.OnEndOfLine();
        }
    }
}
