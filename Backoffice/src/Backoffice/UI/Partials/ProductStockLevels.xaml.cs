/*
 * Shows stock for one product, loading once at construction and again whenever ProductId changes.
 * Each refresh fetches the overall balance and the per-location stock levels in parallel. Each
 * refresh gets a new version number, and results that arrive after a newer refresh has started are
 * dropped. Stock levels are grouped by product and location, converted into the product's unit of
 * measure, and keep their source rows as children.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.DI.Infrastructure;
using Shared.Interfaces;
using System.Collections.ObjectModel;

namespace Backoffice.UI.Partials;

[ObservableObject]
public partial class ProductStockLevels : UserControl
{
    private readonly IInventoryService _inventoryService;
    private readonly IProductService _productService;
    /// <summary>
    /// Incremented by each refresh; the async steps compare their captured value against it to
    /// detect that a newer refresh has begun.
    /// </summary>
    private int _refreshVersion;

    public static readonly DependencyProperty ProductIdProperty =
        DependencyProperty.Register(
            nameof(ProductId),
            typeof(Guid?),
            typeof(ProductStockLevels),
            new PropertyMetadata(null, OnProductIdChanged)
        );

    public Guid? ProductId
    {
        get => (Guid?)GetValue(ProductIdProperty);
        set => SetValue(ProductIdProperty, value);
    }

    [ObservableProperty]
    protected StockBalance stockBalance = new();

    [ObservableProperty]
    protected ObservableCollection<GroupedStockLevel> stockLevels = new();

    public ProductStockLevels()
    {
        InitializeComponent();

        // In the designer no services are resolved and nothing loads.
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        _inventoryService = ServiceLocator.GetRequiredService<IInventoryService>();
        _productService = ServiceLocator.GetRequiredService<IProductService>();

        // Makes the control itself the binding source, so the markup can bind to StockBalance and
        // StockLevels.
        LayoutRoot.DataContext = this;

        InitializeAsync();
    }

    private static void OnProductIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var self = (ProductStockLevels)d;
        self.RefreshData();
    }

    private async Task InitializeAsync()
    {
        await RefreshData();
    }

    private async Task RefreshData()
    {
        // a newer refresh (product id changed meanwhile) makes this one's results stale
        var version = ++_refreshVersion;
        await Task.WhenAll(
            RefreshBalance(version),
            RefreshList(version)
        );
    }

    private async Task RefreshBalance(int version)
    {
        if (ProductId == null)
        {
            StockBalance = new();
            return;
        }

        var res = await _inventoryService.GetStockBalanceAsync(ProductId.Value);
        if (version != _refreshVersion)
        {
            return;
        }
        StockBalance = res;
    }

    private async Task RefreshList(int version)
    {
        // Cleared before any await, so old rows vanish at once, even when ProductId is null.
        StockLevels.Clear();

        if (ProductId == null)
        {
            return;
        }

        var product = await _productService.FindByIdAsync(ProductId.Value, "UOM");

        // Without the product's unit of measure there is no target factor to convert into, so the
        // list stays empty.
        if (version != _refreshVersion || product == null || product.UOM == null)
        {
            return;
        }

        var filter = new InventoryFilter
        {
            ProductId = ProductId
        };

        var list = await _inventoryService.GetStockLevelsAsync(filter);
        if (version != _refreshVersion)
        {
            return;
        }
        // Each row is converted before summing: quantity 2 with UOMFactor 12 and a product UOM
        // factor of 6 adds 2*12/6 = 4.
        var groupedList = list.GroupBy(sl => (sl.Product!.Id, sl.Location!.Id)).Select(g => new GroupedStockLevel
        {
            Product = g.First().Product,
            Location = g.First().Location,
            UOM = product.UOM,
            Available = g.Sum(sl => sl.Available * sl.UOMFactor / product.UOM.Factor),
            Quantity = g.Sum(sl => sl.Quantity * sl.UOMFactor / product.UOM.Factor),
            Children = new ObservableCollection<StockLevel>(g.ToList())
        }).ToList();

        foreach (var group in groupedList)
        {
            StockLevels.Add(group);
        }
    }
}

/// <summary>
/// A summed stock level that also carries the rows it was built from.
/// </summary>
public class GroupedStockLevel : StockLevel
{
    public ObservableCollection<StockLevel> Children { get; set; } = new();
}
