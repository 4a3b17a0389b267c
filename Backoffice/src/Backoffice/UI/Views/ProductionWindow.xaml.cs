using System.Windows;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

/// <summary>
/// The production screen: hosts <see cref="ProductionVM"/>, which loads the egg production systems once shown.
/// </summary>
public partial class ProductionWindow : Window
{
    public ProductionWindow(ProductionVM vm)
    {
        InitializeComponent();
        DataContext = vm;
        Loaded += async (_, _) => await vm.LoadAsync();
    }
}
