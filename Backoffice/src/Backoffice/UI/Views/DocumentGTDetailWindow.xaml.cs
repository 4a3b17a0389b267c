/*
 * Hands the view model a reference to this window as well as the close hook, then routes cell
 * events to it. Each handler commits the edited cell's text to its line before calling the view
 * model, and Enter on the last document line's quantity runs the end-of-line step.
 */
using System.Windows;
using System.Windows.Input;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The transport guide (GT) screen: hosts <see cref="DocumentGTDetailVM"/>, owns its dialogs and closes when it asks.
/// </summary>
public partial class DocumentGTDetailWindow : Window
{
    private readonly DocumentGTDetailVM _vm;

    public DocumentGTDetailWindow(Guid? documentId = null)
    {
        InitializeComponent();
        _vm = new DocumentGTDetailVM(documentId);
        _vm.RequestClose += Close;
        // Set before DataContext, so the view model already holds its window when bindings first
        // reach it.
        _vm.Window = this;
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
        // Runs right after the commit, so the command sees the quantity just typed.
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
