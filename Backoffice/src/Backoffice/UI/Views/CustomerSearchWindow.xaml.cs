/*
 * The window binds to itself. It fetches every customer once when loaded and keeps them in a
 * private list, and it rebuilds the visible Customers collection from that list whenever the
 * search text changes. Picking a row enables the select command, which sets Result and closes the
 * dialog with true.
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
/// Picks a customer, searched by code or name.
/// </summary>
[ObservableObject]
public partial class CustomerSearchWindow : Window
{
    /// <summary>
    /// The unfiltered list from the service; ApplySearch copies matches from it into Customers.
    /// </summary>
    private List<Customer> _customers = new();

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SelectCommand))]
    private Customer? selectedCustomer;

    [ObservableProperty]
    private string searchText = string.Empty;

    public CustomerSearchWindow()
    {
        InitializeComponent();
        DataContext = this;
        // The fetch starts only after Loaded, so the window appears first; a failure shows an
        // error dialog and leaves the list empty.
        Loaded += async (sender, e) =>
        {
            try
            {
                _customers = await ServiceLocator.GetRequiredService<ICustomerService>().GetAllAsync();
                ApplySearch();
            }
            catch (Exception ex)
            {
                ServiceLocator.GetRequiredService<IMessageDialogManager>().Show(ex.Message, "Erro interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        };
    }

    public Customer? Result { get; private set; }

    public ObservableCollection<Customer> Customers { get; } = new();

    /// <summary>
    /// Each change to SearchText refilters the cached list without calling the service again.
    /// </summary>
    partial void OnSearchTextChanged(string value) => ApplySearch();

    private void ApplySearch()
    {
        Customers.Clear();
        foreach (var customer in _customers.Where(c => Matches(c.Code) || Matches(c.Name)))
        {
            Customers.Add(customer);
        }
    }

    /// <summary>
    /// Case-insensitive under the current culture. A null code or name matches only while the
    /// search text is empty. For example, the text "ab" matches the code "XAB1", and an empty text
    /// matches every customer.
    /// </summary>
    private bool Matches(string? text) => text?.Contains(SearchText, StringComparison.CurrentCultureIgnoreCase) ?? SearchText.Length == 0;

    [RelayCommand(CanExecute = nameof(CanSelect))]
    private void Select()
    {
        Result = SelectedCustomer;
        DialogResult = true;
    }

    private bool CanSelect() => SelectedCustomer != null;
}
