/*
 * Once the window is loaded, loads every supplier with the given includes and keeps them in a
 * private list. The bound Suppliers collection is refilled each time the search text changes. A
 * supplier stays when its code or name contains the text, ignoring case under the current culture.
 * Select is enabled only while a supplier is selected; it stores that supplier in Result and
 * closes the dialog.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.DI.Infrastructure;
using Shared.Interfaces;

namespace Backoffice.UI.Views;

/// <summary>
/// Picks a supplier, searched by code or name, loaded with <c>includes</c>.
/// </summary>
[ObservableObject]
public partial class SupplierSearchWindow : Window
{
    private List<Supplier> _suppliers = new();

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SelectCommand))]
    private Supplier? selectedSupplier;

    [ObservableProperty]
    private string searchText = string.Empty;

    /// <param name="filter">No supplier filter exists and no caller passes one.</param>
    public SupplierSearchWindow(object? filter = null, string[]? includes = null)
    {
        InitializeComponent();
        DataContext = this;
        Loaded += async (sender, e) =>
        {
            try
            {
                // Replacing the list and filtering at once applies any search text typed before
                // loading finished.
                _suppliers = await ServiceLocator.GetRequiredService<ISupplierService>().GetAllAsync(includes);
                ApplySearch();
            }
            catch (Exception ex)
            {
                ServiceLocator.GetRequiredService<IMessageDialogManager>().Show(ex.Message, "Erro interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        };
    }

    public Supplier? Result { get; private set; }

    public ObservableCollection<Supplier> Suppliers { get; } = new();

    partial void OnSearchTextChanged(string value) => ApplySearch();

    private void ApplySearch()
    {
        Suppliers.Clear();
        foreach (var supplier in _suppliers.Where(s => Matches(s.Code) || Matches(s.Name)))
        {
            Suppliers.Add(supplier);
        }
    }

    /// <summary>
    /// An empty search matches every non-null text, and a null code or name matches only an empty
    /// search, so an empty search lists all suppliers.
    /// </summary>
    private bool Matches(string? text) => text?.Contains(SearchText, StringComparison.CurrentCultureIgnoreCase) ?? SearchText.Length == 0;

    [RelayCommand(CanExecute = nameof(CanSelect))]
    private void Select()
    {
        Result = SelectedSupplier;
        DialogResult = true;
    }

    private bool CanSelect() => SelectedSupplier != null;
}
