/*
 * Loads products that match the optional filter and includes once the window is loaded. It keeps
 * them in a private list and rebuilds the bound Products collection each time the search text
 * changes. A product stays in the collection if its reference or description contains the text,
 * ignoring case. Choosing a product stores it in Result and closes the dialog.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DI.Infrastructure;
using Shared.Interfaces;

namespace Backoffice.UI.Views;

/// <summary>
/// Picks a product among those the filter allows, searched by reference or description; shows the
/// selected product's stock.
/// </summary>
[ObservableObject]
public partial class ProductSearchWindow : Window
{
    private List<Product> _products = new();

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SelectCommand))]
    private Product? selectedProduct;

    [ObservableProperty]
    private string searchText = string.Empty;

    public ProductSearchWindow(ProductFilter? filter = null, string[]? includes = null)
    {
        InitializeComponent();
        DataContext = this;
        Loaded += async (sender, e) =>
        {
            try
            {
                // The list is replaced and then filtered at once, so any text typed before loading
                // finished is already applied to the results.
                _products = await ServiceLocator.GetRequiredService<IProductService>().GetAllAsync(filter, includes);
                ApplySearch();
            }
            catch (Exception ex)
            {
                ServiceLocator.GetRequiredService<IMessageDialogManager>().Show(ex.Message, "Erro interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        };
    }

    public Product? Result { get; private set; }

    public ObservableCollection<Product> Products { get; } = new();

    partial void OnSearchTextChanged(string value) => ApplySearch();

    private void ApplySearch()
    {
        Products.Clear();
        foreach (var product in _products.Where(p => Matches(p.Reference) || Matches(p.Description)))
        {
            Products.Add(product);
        }
    }

    /// <summary>
    /// Non-null text always matches an empty search, and null text matches only while the search is
    /// empty. For example, a search for "ab" matches "xABy" but not a null description.
    /// </summary>
    private bool Matches(string? text) => text?.Contains(SearchText, StringComparison.CurrentCultureIgnoreCase) ?? SearchText.Length == 0;

    [RelayCommand(CanExecute = nameof(CanSelect))]
    private void Select()
    {
        Result = SelectedProduct;
        // Setting DialogResult closes the window, and WPF allows this only when the window was
        // opened with ShowDialog.
        DialogResult = true;
    }

    private bool CanSelect() => SelectedProduct != null;
}
