/*
 * Runs a modal dialog where the user picks a product for one egg production system, confirms its
 * BOM and packaging, and chooses zones and lanes. The constructor resolves the services and
 * creates the fourteen lane toggles. The Loaded event then fetches product types and production
 * states and builds the search filter. The search command opens a product search dialog with that
 * filter, and picking a product selects its first BOM and packaging. Save validates the input,
 * expands the zone pairs, stores a pending ProductionProductModel in Result and closes the dialog.
 */
using Backoffice.UI.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Wpf.Common;
using Shared.Client.Wpf.Models;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DI.Infrastructure;
using Shared.Interfaces;
using Shared.Wpf.Components;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Shared.Client.Wpf.Windows
{
    [ObservableObject]
    public partial class ProductionAddProductWindow : TerminalDialog
    {
        private readonly IEggProductionSystemService _eggProductionSystemService;
        private readonly IMessageDialogManager _messageDialogManager;
        private readonly IProductTypeService _productTypeService;
        private readonly IProductionStateService _productionStateService;

        /// <summary>
        /// LoadDataAsync fills this after the window loads, and Save looks up the "pending" state
        /// in it.
        /// </summary>
        private List<ProductionState> _productionStates;


        private EggProductionSystem _eggProductionSystem;

        [ObservableProperty]
        private Product selectedProduct;

        [ObservableProperty]
        private BOM selectedBOM;

        [ObservableProperty]
        private ProductPackaging selectedProductPackaging;

        [ObservableProperty]
        private double quantity;

        [ObservableProperty]
        private ProductFilter productFilter;

        /// <summary>
        /// These navigation paths go to the product search, so the returned product carries its
        /// BOMs with lines and product types, and its packagings with their lines.
        /// OnSelectedProductChanged reads the BOMs and ProductPackagings from it.
        /// </summary>
        [ObservableProperty]
        private string[] productIncludes = { "BOMs", "BOMs.Lines", "BOMs.Lines.Product", "BOMs.Lines.Product.ProductType", "ProductPackagings", "ProductPackagings.ProductPackagingLines" };

        /// <summary>
        /// Each zone flag stands for a pair of zones: Save turns Zone12 into "1" and "2", and
        /// Zone34 into "3" and "4".
        /// </summary>
        [ObservableProperty]
        private bool zone12;

        [ObservableProperty]
        private bool zone34;

        /// <summary>
        /// The Key is the lane number as text, and the Value says whether that lane is checked.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<ObservablePair<string, bool>> lanes = new();

        public ProductionProductModel Result { get; set; }

        public ProductionAddProductWindow(EggProductionSystem eggProductionSystem)
        {
            InitializeComponent();

            // In the designer the constructor stops here, so no services are resolved and no lanes
            // are added.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;

            _eggProductionSystem = eggProductionSystem;
            _eggProductionSystemService = ServiceLocator.GetRequiredService<IEggProductionSystemService>();
            _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
            _productTypeService = ServiceLocator.GetRequiredService<IProductTypeService>();
            _productionStateService = ServiceLocator.GetRequiredService<IProductionStateService>();

            // Creates lanes "1" through "14", all unchecked.
            for (int i = 1; i <= 14; i++)
            {
                Lanes.Add(new ObservablePair<string, bool>(i.ToString(), false));
            }

            DataContext = this;

            // The data loads only once the window has loaded, not inside the constructor.
            Loaded += async (sender, e) => await LoadDataAsync();
        }

        partial void OnSelectedProductChanged(Product oldValue, Product newValue)
        {
            // A null product, or one with an empty list, leaves that selection null, and Validate
            // then rejects a null BOM.
            SelectedBOM = newValue?.BOMs?.FirstOrDefault();
            SelectedProductPackaging = newValue?.ProductPackagings?.FirstOrDefault();
        }

        private async Task LoadDataAsync()
        {
            List<ProductType> productTypes = await _productTypeService.GetAllAsync();
            // First throws if no product type has the code "packagedegg".
            var packagedEggProductType = productTypes.First(pt => pt.Code == "packagedegg");
            _productionStates = await _productionStateService.GetAllAsync();
            // The filter limits the search to that product type, this production system and
            // products that have a BOM.
            ProductFilter = new ProductFilter()
            {
                ProductTypeIds = new List<Guid>(1) { packagedEggProductType.Id.Value },
                EggProductionSystemId = _eggProductionSystem.Id,
                HasBOM = true
            };
        }

        [RelayCommand]
        private void SearchProduct()
        {
            var productSearchWindow = new ProductSearchWindow(ProductFilter, ProductIncludes);
            // ShowDialog returns a nullable bool, and only an explicit true replaces the current
            // product.
            if (productSearchWindow.ShowDialog() == true)
            {
                SelectedProduct = productSearchWindow.Result;
            }
        }

        [RelayCommand]
        private void Cancel()
        {
            // Setting DialogResult closes the modal dialog, and ShowDialog returns false to the
            // caller.
            DialogResult = false;
        }

        /// <summary>
        /// The checks run in order, and only the first failure is shown to the user.
        /// </summary>
        private bool Validate()
        {
            if (SelectedProduct == null)
            {
                _messageDialogManager.Show("Produto vazio ou inválido", "Erro validação", MessageDialogButton.OK, MessageDialogIcon.None);
                return false;
            }

            if (SelectedBOM == null)
            {
                _messageDialogManager.Show("Ficha Técnica vazia ou inválida", "Erro validação", MessageDialogButton.OK, MessageDialogIcon.None);
                return false;
            }

            if (!Zone12 && !Zone34)
            {
                _messageDialogManager.Show("Nenhuma zone selecionada", "Erro validação", MessageDialogButton.OK, MessageDialogIcon.None);
                return false;
            }

            if (!Lanes.Any(l => l.Value))
            {
                _messageDialogManager.Show("Nenhuma linha selecionada", "Erro validação", MessageDialogButton.OK, MessageDialogIcon.None);
                return false;
            }

            return true;
        }

        [RelayCommand]
        private void Save()
        {
            if (!Validate())
                return;

            // If both flags are set, zones becomes "1", "2", "3", "4".
            List<string> zones = new();

            if (Zone12)
            {
                zones.Add("1");
                zones.Add("2");
            }

            if (Zone34)
            {
                zones.Add("3");
                zones.Add("4");
            }

            // Lanes keeps the checked keys in their order, so checking lanes 3 and 7 gives "3" and
            // "7". First throws if no state has the code "pending".
            Result = new ProductionProductModel()
            {
                TelvorixId = 0,
                StartDate = DateTime.Now,
                Product = SelectedProduct,
                BOM = SelectedBOM,
                Quantity = Quantity,
                Lanes = Lanes.Where(l => l.Value).Select(l => l.Key).ToList(),
                Zones = zones,
                ProductionState = _productionStates.First(ps => ps.Code == "pending")
            
            };

            // This closes the dialog with true, and the caller then reads Result.
            DialogResult = true;
        }
    }
}
