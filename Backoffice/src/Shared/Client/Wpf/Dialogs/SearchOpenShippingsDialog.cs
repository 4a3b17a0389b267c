/*
 * A window for ISearchOpenShippingsDialog bound to its view model, exposing a settable Result
 * document for callers to read.
 */
using System.Windows;
using Shared.Client.Interfaces;
using Shared.Client.ViewModels;
using Shared.Data.Entities;

namespace Shared.Client.Wpf.Dialogs;

public class SearchOpenShippingsDialog : Window, ISearchOpenShippingsDialog
{
    public SearchOpenShippingsDialog(SearchOpenShippingsDialogViewModel viewModel)
    {
        DataContext = viewModel;
    }

    public Document? Result { get; set; }
}
