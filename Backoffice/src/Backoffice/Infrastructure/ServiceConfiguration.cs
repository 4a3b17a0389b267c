/*
 * Builds the Backoffice's dependency graph in one pass, which App runs before building the
 * provider. Lifetimes carry the shared state. SessionManager, IApiClient, SettingsManager and the
 * two dialog managers are single instances, so values set and connections opened at startup reach
 * every consumer. Windows and view models are transient and are built new on each request. A few
 * registrations are factories: the dialog manager chosen by session mode, the app helper built
 * from the Velopack install, the mapping provider filled with entity configurations, and delegates
 * that wrap a given view model in a new dialog.
 */
using Backoffice.UI.ViewModels;
using Backoffice.UI.Views;
using Backoffice.UI.Views.Dialogs;
using Shared.Data.Entities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog;
using Serilog.Extensions.Logging;
using System;
using System.Windows;
using Velopack.Locators;
using Shared.Client.Managers;
using Shared.Client.Models;
using Shared.Client.Network;
using Shared.Client.Services;
using Shared.Client.Wpf.Dialogs;
using Shared.Client.Wpf.Managers;
using Shared.Client.Wpf.ViewModels;
using Shared.Client.Wpf.Windows;
using Shared.Common.Enums;
using Shared.Events.Interfaces;
using Shared.Events.Services;
using Shared.Interfaces;
using Shared.ImportExport;
using Shared.ImportExport.Configurations;
using Shared.ImportExport.Services;
using Shared.Services;
using Reporting.Wpf.Services;
using Shared.Client.ViewModels;
using Shared.Client.Interfaces;
using Reporting.Interfaces;
using Reporting.Wpf.Managers;
using Reporting.Services;
using Backoffice.Hubs;
using Backoffice.UI.UserControls;
using Backoffice.Services;

namespace Backoffice.Infrastructure
{
    public static class ServiceConfiguration
    {
        /// <summary>
        /// This method only registers; nothing is constructed here. Each factory lambda below runs
        /// at its first resolution, or at every resolution for transient ones, after App has built
        /// the provider.
        /// </summary>
        public static void ConfigureServices(IServiceCollection services)
        {
            // Serilog dependency initialization
            services.AddLogging(loggingBuilder =>
            {
                // With no logger passed, Microsoft.Extensions.Logging output is written through
                // Serilog's static Log.Logger, which App assigns after building the provider. With
                // dispose: true, disposing the provider closes and flushes that static logger.
                loggingBuilder.AddSerilog(dispose:true);
            });

            // Both dialog managers are single instances, so the transient IMessageDialogManager
            // below hands out one of two shared objects, never a fresh one.
            services.AddSingleton<WpfMessageDialogManager>();
            services.AddSingleton<TerminalMessageDialogManager>();

            // Because this registration is transient, the mode check runs on every resolution.
            // Consumers resolved after App sets the session mode get the manager for that mode,
            // and a consumer keeps whichever manager it got.
            services.AddTransient<IMessageDialogManager>(serviceProvider =>
            {
                var session = serviceProvider.GetRequiredService<SessionManager>();
                // A null mode, as before App sets it, and Backoffice mode both fall through to the
                // WPF manager; any other mode picks the terminal manager. For example,
                // ApplicationMode.Backoffice fails the second test, so the WPF manager is
                // returned.
                if(session.ApplicationMode is not null && session.ApplicationMode != ApplicationMode.Backoffice)
                {
                    return serviceProvider.GetRequiredService<TerminalMessageDialogManager>();
                }

                return serviceProvider.GetRequiredService<WpfMessageDialogManager>();
            });

            services.AddSingleton<TerminalScaleManager>();
         


            // VelopackService is registered again as a singleton further down. A single
            // GetRequiredService<VelopackService> uses the last registration, while an
            // IEnumerable<VelopackService> would list both.
            services.AddSingleton<VelopackService, VelopackService>();

            // The factory runs once, on first request. App requests IAppHelperService at startup
            // to find the log directory, so the Velopack lookup happens then.
            services.AddSingleton<IAppHelperService, AppHelperService>(serviceProvider =>
            {
                // CurrentlyInstalledVersion is null when the locator finds no Velopack
                // installation, and the next line turns that into a false flag. The possibly null
                // version is passed on as it is.
                var currentVersion = VelopackLocator.CreateDefaultForPlatform().CurrentlyInstalledVersion;
                var isRunningFromVelopackInstalation = currentVersion != null;

                return new AppHelperService(
                   applicationType: ApplicationType.Backoffice,
                   isRunningFromVelopackInstalation: isRunningFromVelopackInstalation,
                   currentInstalledVeloPackVersion: currentVersion);
            });

            services.AddTransient<ReleaseService>();

            // The six configurations are transient, but each is resolved once inside the singleton
            // MappingProvider factory, so the instances it holds live as long as the provider.
            services.AddTransient<CustomerConfiguration>();
            services.AddTransient<EmployeeConfiguration>();
            services.AddTransient<DriverConfiguration>();
            services.AddTransient<ProductConfiguration>();
            services.AddTransient<SupplierConfiguration>();
            services.AddTransient<VehicleConfiguration>();

            services.AddSingleton<MappingProvider>(provider =>
            {
                var mappingProvider = new MappingProvider();
                mappingProvider.RegisterMappingConfiguration<Customer>(provider.GetRequiredService<CustomerConfiguration>());
                mappingProvider.RegisterMappingConfiguration<Employee>(provider.GetRequiredService<EmployeeConfiguration>());
                mappingProvider.RegisterMappingConfiguration<Driver>(provider.GetRequiredService<DriverConfiguration>());
                mappingProvider.RegisterMappingConfiguration<Product>(provider.GetRequiredService<ProductConfiguration>());
                mappingProvider.RegisterMappingConfiguration<Supplier>(provider.GetRequiredService<SupplierConfiguration>());
                mappingProvider.RegisterMappingConfiguration<Vehicle>(provider.GetRequiredService<VehicleConfiguration>());
                return mappingProvider;
            });

            services.AddTransient<ExportService>();
            services.AddTransient<ImportService>();

            services.AddSingleton<VelopackService>();
            // One shared ApiClient: App opens its connection with ConnectAsync, and each service
            // that takes IApiClient reaches the server through this same instance's Hub, whatever
            // that service's own lifetime.
            services.AddSingleton<IApiClient, ApiClient>();
            services.AddSingleton<IApiHubClient, ApiHubClient>();
            services.AddSingleton<IEntityEventStore, EntityEventStore>();
            // SettingsManager is shared, and App reads the terminal id from its LoadSettings at
            // startup.
            services.AddSingleton<SettingsManager>();
            services.AddSingleton<IReportManager, ReportManager>();

            // UserService is registered twice, as itself here and behind IUserService further
            // down. Both are transient, so the two kinds of request yield separate instances.
            services.AddTransient<IAuthService, AuthService>();
            services.AddTransient<UserService>();

            services.AddTransient<VIESService>();

            services.AddTransient<ConnectionLostDialog>();
            services.AddTransient<ConfigurationDialog>();
            services.AddTransient<ConfigurationViewModel>();

            // Windows are transient, so every request builds a new window and code that must reuse
            // one has to hold the instance. App resolves MainWindow once and keeps it as
            // Application.MainWindow.
            services.AddTransient<LoginWindow>();
            services.AddTransient<MainWindow>();

            services.AddTransient<MainWindowVM>();

            services.AddTransient<LoginWindowViewModel>();

            services.AddTransient<EntityIndexControl>();

            // SessionManager must stay a single instance. App writes TerminalId and
            // ApplicationMode into it, and the dialog-manager factory above reads ApplicationMode
            // from it; a transient session would lose those values between resolutions.
            services.AddSingleton<SessionManager>();
            services.AddSingleton<DocumentPrintingService>();
            services.AddSingleton<Backoffice.Factories.IWindowFactory, Backoffice.Factories.WindowFactory>();

            services.AddTransient<ProductionWindow>();
            services.AddTransient<ProductionVM>();

            services.AddTransient<IPrintingService, PrintingService>();


            services.AddTransient<TerminalWindow>();
            services.AddTransient<TerminalViewModel>();
            services.AddTransient<InternalMovementViewModel>();
            services.AddTransient<EggTransportViewModel>();
            services.AddTransient<TransportReceiptViewModel>();
            services.AddTransient<StockEntryViewModel>();
            services.AddTransient<SupplierReceiptViewModel>();
            services.AddTransient<SupplierReceiptDetailViewModel>();
            services.AddTransient<ProductionViewModel>();
            services.AddTransient<ShippingViewModel>();
            services.AddTransient<EggReceiptViewModel>();

            // This is registered as a delegate so a caller can supply the view model at run time.
            // Each call builds a new dialog with new, outside the container, so nothing else is
            // injected into it and the container does not dispose it.
            services.AddTransient<Func<ReprintDocumentViewModel, IReprintDocumentDialog>>(provider =>
            {
                return (reprintDocumentViewModel) =>
                {
                   return new ReprintDocumentDialog(reprintDocumentViewModel);
                };
            });

            // The same pattern applies to the reprint-labels dialog: the delegate itself is
            // transient, and each invocation yields a fresh dialog around the given view model.
            services.AddTransient<Func<ReprintLabelsViewModel, IReprintLabelsDialog>>(provider =>
            {
                return (reprintLabelsViewModel) =>
                {
                    return new ReprintLabelsDialog(reprintLabelsViewModel);
                };
            });

            // As above, each invocation wraps the caller's view model in a new search dialog.
            services.AddTransient<Func<SearchOpenShippingsDialogViewModel, ISearchOpenShippingsDialog>>(provider =>
            {
                return (viewModel) =>
                {
                    return new SearchOpenShippingsDialog(viewModel);
                };
            });

            services.AddTransient<Func<DocumentECSearchDialogViewModel, IDocumentECSearchDialog>>(provider =>
            {
                return (viewModel) =>
                {
                    return new DocumentECSearchDialog(viewModel);
                };
            });


            services.AddSingleton<IDocumentSynchronizer, DummyDocumentSynchronizer>();

            services.AddTransient<ApiHubService>();

            services.AddTransient<IActivityStatusService, ActivityStatusService>();

            services.AddTransient<IUserService, UserService>();
            // The hub-backed services shown keep no state beyond their IApiClient, which is itself
            // a singleton. Registering them as singleton or as transient therefore reaches the
            // same client either way.
            services.AddSingleton<IBOMService, BOMService>();
            services.AddTransient<ICompanyService, CompanyService>();
            services.AddTransient<ICountryService, CountryService>();

            // Each entity area follows one pattern: a service for data, then transient index,
            // detail and, where present, search view models with their windows, each built fresh
            // whenever it is requested.
            services.AddTransient<ICustomerService, CustomerService>();
            services.AddTransient<CustomerIndexVM>();
            services.AddTransient<CustomerIndexWindow>();
            services.AddTransient<CustomerDetailVM>();
            services.AddTransient<CustomerDetailWindow>();
            services.AddTransient<CustomerSearchVM>();
            services.AddTransient<CustomerSearchWindow>();

            services.AddTransient<IDocumentService, DocumentService>();
            services.AddTransient<IDocumentLineService, DocumentLineService>();
            services.AddTransient<IDocumentStatusService, DocumentStatusService>();
            services.AddTransient<IDocumentTypeService, DocumentTypeService>();
            services.AddTransient<IDocumentTypeDocumentStatusMappingService, DocumentTypeDocumentStatusMappingService>();
            services.AddTransient<StockLevelIndexVM>();
            services.AddTransient<LotIndexVM>();
            services.AddTransient<DocumentGRIndexVM>();
            services.AddTransient<DocumentGRIndexWindow>();
            services.AddTransient<DocumentGRDetailVM>();
            services.AddTransient<DocumentGRDetailWindow>();
            services.AddTransient<DocumentGTIndexVM>();
            services.AddTransient<DocumentGTIndexWindow>();
            services.AddTransient<DocumentMSIndexVM>();
            services.AddTransient<DocumentMSIndexWindow>();
            services.AddTransient<DocumentRMIndexVM>();
            services.AddTransient<DocumentRMIndexWindow>();
            services.AddTransient<DocumentRFIndexVM>();
            services.AddTransient<DocumentRFIndexWindow>();
            services.AddTransient<DocumentRFDetailVM>();
            services.AddTransient<DocumentRFDetailWindow>();
            services.AddTransient<DocumentRFSearchVM>();
            services.AddTransient<DocumentRFSearchWindow>();
            services.AddTransient<DocumentECIndexVM>();
            services.AddTransient<DocumentECIndexWindow>();
            services.AddTransient<DocumentECSearchVM>();
            services.AddTransient<DocumentECSearchWindow>();

            services.AddTransient<DocumentDFIndexVM>();
            services.AddTransient<DocumentDFIndexWindow>();

            services.AddTransient<DocumentEXIndexVM>();
            services.AddTransient<DocumentEXIndexWindow>();
            services.AddTransient<DocumentEXDetailVM>();
            services.AddTransient<DocumentEXDetailWindow>();

            services.AddTransient<DocumentOPIndexVM>();
            services.AddTransient<DocumentOPIndexWindow>();

            // Driver, like several services below, is a singleton while its view models stay
            // transient, so a view model built later still gets the same service.
            services.AddSingleton<IDriverService, DriverService>();
            services.AddTransient<DriverIndexVM>();
            services.AddTransient<DriverIndexWindow>();
            services.AddTransient<DriverDetailVM>();
            services.AddTransient<DriverDetailWindow>();
            services.AddTransient<IEggGraderProductionSystemMappingService, EggGraderProductionSystemMappingService>();
            services.AddTransient<IEggGraderService, EggGraderService>();
            services.AddTransient<EggGraderIndexVM>();
            services.AddTransient<EggGraderIndexWindow>();
            services.AddTransient<EggGraderDetailWindow>();

            services.AddSingleton<IEggGraderTypeService, EggGraderTypeService>();
            services.AddSingleton<EggGradeService>();
            services.AddTransient<IEggProductionSystemService, EggProductionSystemService>();
            services.AddSingleton<EggSizeService>();
            services.AddSingleton<IEmployeeService, EmployeeService>();
            services.AddTransient<EmployeeIndexVM>();
            services.AddTransient<EmployeeIndexWindow>();
            services.AddTransient<EmployeeDetailVM>();
            services.AddTransient<EmployeeDetailWindow>();
            services.AddTransient<EmployeeSearchVM>();
            services.AddTransient<EmployeeSearchWindow>();

            services.AddSingleton<IHandlingUnitService, HandlingUnitService>();
            services.AddSingleton<IHandlingUnitTypeService, HandlingUnitTypeService>();
            services.AddTransient<HandlingUnitTypeIndexVM>();
            services.AddTransient<HandlingUnitTypeIndexWindow>();
            services.AddTransient<HandlingUnitTypeDetailVM>();
            services.AddTransient<HandlingUnitTypeDetailWindow>();

            services.AddTransient<IInventoryService, InventoryService>();
            services.AddSingleton<ILocationService, LocationService>();
            services.AddTransient<LocationIndexVM>();
            services.AddTransient<LocationIndexWindow>();
            services.AddTransient<LocationDetailVM>();
            services.AddTransient<LocationDetailWindow>();
            services.AddTransient<ILocationTypeService, LocationTypeService>();
            services.AddTransient<ILotService, LotService>();
            services.AddTransient<ILotTypeService, LotTypeService>();
            services.AddTransient<IPackSpecService, PackSpecService>();
            services.AddTransient<PackSpecIndexVM>();
            services.AddTransient<PackSpecIndexWindow>();
            services.AddSingleton<IProductService, ProductService>();
            services.AddTransient<ProductIndexVM>();
            services.AddTransient<ProductIndexWindow>();
            services.AddTransient<ProductDetailVM>();
            services.AddTransient<ProductDetailWindow>();
            services.AddTransient<ProductSearchVM>();
            services.AddTransient<ProductSearchWindow>();
            services.AddSingleton<IProductEggSizeMappingService, ProductEggSizeMappingService>();
            services.AddSingleton<ProductCategoryService>();
            services.AddSingleton<IProductHandlingUnitTypeMappingService, ProductHandlingUnitTypeMappingService>();
            services.AddSingleton<IProductTypeService, ProductTypeService>();
            services.AddSingleton<IProductionStateService, ProductionStateService>();
            services.AddSingleton<ISeriesService, SeriesService>();
            services.AddTransient<SeriesIndexVM>();
            services.AddTransient<SeriesIndexWindow>();
            services.AddTransient<SeriesDetailVM>();
            services.AddTransient<SeriesDetailWindow>();
            // This is the only scoped registration. Resolved from the root provider, which App
            // builds without scope validation, it behaves as one instance for the provider's
            // lifetime.
            services.AddScoped<IStockTrackingTypeService, StockTrackingTypeService>();
            services.AddSingleton<ISupplierService, SupplierService>();
            services.AddTransient<SupplierIndexVM>();
            services.AddTransient<SupplierIndexWindow>();
            services.AddTransient<SupplierDetailVM>();
            services.AddTransient<SupplierDetailWindow>();
            services.AddTransient<SupplierSearchVM>();
            services.AddTransient<SupplierSearchWindow>();
            services.AddSingleton<ITerminalPrinterService, TerminalPrinterService>();
            services.AddTransient<ITerminalService, TerminalService>();
            services.AddTransient<TerminalIndexVM>();
            services.AddTransient<TerminalIndexWindow>();
            services.AddTransient<TerminalDetailVM>();
            services.AddTransient<TerminalDetailWindow>();
            services.AddSingleton<ITerminalScreenService, TerminalScreenService>();
            services.AddTransient<ITerminalTemplateService, TerminalTemplateService>();
            services.AddTransient<TerminalTemplateIndexVM>();
            services.AddTransient<TerminalTemplateIndexWindow>();
            services.AddTransient<TerminalTemplateDetailVM>();
            services.AddTransient<TerminalTemplateDetailWindow>();
            services.AddSingleton<TerminalTemplateScreenService>();
            services.AddTransient<ITerminalTypeService, TerminalTypeService>();

            services.AddSingleton<IUOMService, UOMService>();
            services.AddTransient<UOMIndexVM>();
            services.AddTransient<UOMIndexWindow>();
            services.AddSingleton<UOMCategoryService>();
            

            services.AddTransient<UserIndexWindow>();
            services.AddTransient<UserIndexVM>();
            services.AddTransient< UserDetailWindow>();
            services.AddTransient<UserDetailVM>();
            services.AddTransient<UserSearchWindow>();
            services.AddTransient<UserSearchVM>();

            services.AddSingleton<IVehicleService, VehicleService>();
            services.AddTransient<VehicleIndexVM>();
            services.AddTransient<VehicleIndexWindow>();
            services.AddTransient<VehicleDetailVM>();
            services.AddTransient<VehicleDetailWindow>();
            services.AddTransient<VehicleSearchVM>();
            services.AddTransient<VehicleSearchWindow>();


            // Report files come from the API server. The reporting contract IReportFileService is
            // met by ApiReportFileService, which calls the shared client's hub.
            services.AddTransient<IReportFileService, ApiReportFileService>();
            services.AddTransient<ReportTypeService>();
            services.AddTransient<ReportIndexWindow>();
            services.AddTransient<ReportIndexVM>();
            services.AddTransient<ReportNameDialog>();

        }
    }
}
