/*
 * A window for IReprintDocumentDialog whose bindings take their data from the given
 * ReprintDocumentViewModel.
 */
using System.Windows;
using Shared.Client.Interfaces;
using Shared.Client.ViewModels;

namespace Shared.Client.Wpf.Dialogs;

public class ReprintDocumentDialog : Window, IReprintDocumentDialog
{
    public ReprintDocumentDialog(ReprintDocumentViewModel viewModel)
    {
        DataContext = viewModel;
    }
}
