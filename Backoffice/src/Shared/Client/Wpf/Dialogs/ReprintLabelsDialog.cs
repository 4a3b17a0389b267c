/*
 * A window for IReprintLabelsDialog whose bindings take their data from the given
 * ReprintLabelsViewModel.
 */
using System.Windows;
using Shared.Client.Interfaces;
using Shared.Client.ViewModels;

namespace Shared.Client.Wpf.Dialogs;

public class ReprintLabelsDialog : Window, IReprintLabelsDialog
{
    public ReprintLabelsDialog(ReprintLabelsViewModel viewModel)
    {
        DataContext = viewModel;
    }
}
