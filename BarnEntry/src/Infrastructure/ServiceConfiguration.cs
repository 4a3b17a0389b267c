/*
 * Fills the client's dependency-injection container with its logging, network clients, app-wide
 * managers, an app helper built from the installed Velopack version, a SQLite-backed AppDbContext,
 * and the domain services and repositories. ConfigureServices only records registrations; nothing
 * is created until a provider is built from the collection and a type is first resolved.
 * Singletons live as long as the provider, while transient registrations give a new instance on
 * every resolution. The database options depend on IAppHelperService, so the context's file
 * location follows that singleton's data directory.
 */
using BarnEntry.Managers;
using BarnEntry.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Reporting.Interfaces;
using Reporting.Services;
using Serilog;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Network;
using Shared.Client.Services;
using Shared.Common.Enums;
using Shared.Data.DbContexts;
using Shared.DB.Interfaces;
using Shared.DB.Repositories;
using Shared.DB.Services;
using Shared.Events.Interfaces;
using Shared.Events.Services;
using Shared.Interfaces;
using Shared.Services;
using System.IO;
using Velopack.Locators;

namespace BarnEntry.Infrastructure
{
    public static class ServiceConfiguration
    {
        /// <summary>
        /// Must run before the provider is built, because later changes to the collection are not
        /// seen by an already-built provider. If a service type were registered twice, single
        /// resolution would return the later registration.
        /// </summary>
        public static void ConfigureServices(IServiceCollection collection)
        {
            // Logging
            collection.AddLogging(loggingBuilder =>
            {
                // With no logger passed, the static Serilog logger is used, so it has to be
                // configured before logging starts. dispose: true makes disposing the service
                // provider close and flush that logger.
                loggingBuilder.AddSerilog(dispose: true);
                // This filter sits in front of Serilog, so Information and Debug entries from
                // ILogger<T> are dropped here whatever Serilog's own minimum level is.
                loggingBuilder.SetMinimumLevel(LogLevel.Warning);
            });
            collection.AddSingleton<IApiClient, ApiClient>();
            // The fully qualified name picks the BarnEntry.Hubs implementation for IApiHubClient.
            collection.AddSingleton<IApiHubClient, BarnEntry.Hubs.ApiHubClient>();
            collection.AddSingleton<IEntityEventStore, EntityEventStore>();

            // These managers are registered by concrete type with no interface, so consumers must
            // ask for the class itself. Each is a single shared instance.
            collection.AddSingleton<SettingsManager>();
            collection.AddSingleton<DBSyncManager>();
            collection.AddSingleton<IDocumentSynchronizer, DocumentSynchronizer>();
            collection.AddSingleton<SessionManager>();
            // Transient, so a singleton that takes ReleaseService in its constructor keeps the one
            // instance it got at creation.
            collection.AddTransient<ReleaseService>();

            // The factory runs once, on the first resolution of IAppHelperService. Its result is
            // then cached like any singleton.
            collection.AddSingleton<IAppHelperService, AppHelperService>((serviceProvider) =>
            {
                var locator = VelopackLocator.CreateDefaultForPlatform();
                var currentVersion = locator.CurrentlyInstalledVersion;

                // The second argument is true only when the locator reports an installed version.
                // A run with no installed version passes false and a null version.
                return new AppHelperService(ApplicationType.Client, currentVersion != null, currentVersion);
            });

            // The context is scoped, so each scope gets its own instance. Repositories and DB
            // services do not hold one: each call opens a scope of its own and uses a short-lived
            // context from it, so singletons such as DBSyncManager may hold them.
            collection.AddDbContext<AppDbContext>((serviceProvider, options) =>
            {
                // Resolving the singleton here triggers the factory above if nothing has resolved
                // it yet. This lambda runs whenever options are built for a new context.
                var appHelperService = serviceProvider.GetRequiredService<IAppHelperService>();
                // Path.Join only concatenates with a separator, for example "/data" gives
                // "/data/Database.db". It neither creates the directory nor checks that it exists.
                string databaseFilePath = Path.Join(appHelperService.PermanentDataDirectory, "Database.db");
                // The quotes keep spaces or semicolons in the directory path from splitting the
                // connection string into separate keywords.
                string connectionString = $"Data Source=\"{databaseFilePath}\"";

                options.UseSqlite(connectionString, b =>
                {
                    // Migrations are loaded from the Migrations.Sqlite assembly rather than from
                    // the assembly that defines AppDbContext. That assembly must therefore be
                    // loadable whenever migrations are applied.
                    b.MigrationsAssembly("Migrations.Sqlite");
                    // Queries that include collections run as one SQL statement per collection
                    // instead of a single joined query. This avoids duplicated parent rows, but
                    // the statements can observe different data if it changes in between.
                    b.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery);
                });
            }, ServiceLifetime.Scoped);

            // Services
            collection.AddTransient<IAuthService, AuthService>();
            // Services are transient, so each resolution gets a new instance; each call opens its
            // own short-lived context.
            collection.AddTransient<ICompanyService, CompanyService>();
            collection.AddTransient<ICountryService, CountryService>();
            collection.AddTransient<IDriverService, DriverService>();
            collection.AddTransient<IEggProductionSystemService, EggProductionSystemService>();
            collection.AddTransient<IEmployeeService, EmployeeService>();
            collection.AddTransient<ILocationService, LocationService>();
            collection.AddTransient<ILotService, LotService>();
            collection.AddTransient<ILotTypeService, LotTypeService>();
            collection.AddTransient<IHandlingUnitService, HandlingUnitService>();
            collection.AddTransient<IHandlingUnitTypeService, HandlingUnitTypeService>();
            collection.AddTransient<IInventoryService, InventoryService>();
            collection.AddTransient<IPackagingMaterialService, PackagingMaterialService>();
            collection.AddTransient<IProductHandlingUnitTypeMappingService, ProductHandlingUnitTypeMappingService>();
            collection.AddTransient<IProductService, ProductService>();
            collection.AddTransient<IProductTypeService, ProductTypeService>();
            collection.AddTransient<ISeriesService, SeriesService>();
            collection.AddTransient<ISupplierService, SupplierService>();
            collection.AddTransient<ITerminalService, TerminalService>();
            collection.AddTransient<ITerminalScreenService, TerminalScreenService>();
            collection.AddTransient<ITerminalStateService, TerminalStateService>();
            collection.AddTransient<ITerminalTemplateService, TerminalTemplateService>();
            collection.AddTransient<IUOMService, UOMService>();
            collection.AddTransient<IUserService, UserService>();
            collection.AddTransient<IDocumentService, DocumentService>();
            collection.AddTransient<IDocumentLineService, DocumentLineService>();
            collection.AddTransient<IDocumentStatusService, DocumentStatusService>();
            collection.AddTransient<IDocumentTypeService, DocumentTypeService>();
            collection.AddTransient<IVehicleService, VehicleService>();

            // Registered by concrete type only, so it is resolved as ReportTypeService rather than
            // through an interface.
            collection.AddTransient<ReportTypeService>();
            // Every consumer of IReportFileService receives the local implementation. Changing
            // where report files come from means changing this mapping.
            collection.AddTransient<IReportFileService, LocalReportFileService>();

            // Repositories
            collection.AddTransient<IBOMRepository, DBBOMRepository>();
            // Repositories are transient. Each call opens a scope of its own for a short-lived
            // AppDbContext, so singletons may hold them and concurrent sync stages may share one.
            collection.AddTransient<IBOMLineRepository, DBBOMLineRepository>();
            // Each repository interface maps one-to-one to a DB-prefixed class. Swapping a storage
            // implementation is a matter of editing the matching line here.
            collection.AddTransient<ICompanyRepository, DBCompanyRepository>();
            collection.AddTransient<ICountryRepository, DBCountryRepository>();
            collection.AddTransient<ICustomerRepository, DBCustomerRepository>();
            collection.AddTransient<IDriverRepository, DBDriverRepository>();
            collection.AddTransient<IDocumentRepository, DBDocumentRepository>();
            collection.AddTransient<IDocumentLineRepository, DBDocumentLineRepository>();
            collection.AddTransient<IDocumentLineAllocationRepository, DBDocumentLineAllocationRepository>();
            collection.AddTransient<IDocumentStatusRepository, DBDocumentStatusRepository>();
            collection.AddTransient<IDocumentTypeRepository, DBDocumentTypeRepository>();
            collection.AddTransient<IDocumentTypeDocumentStatusMappingRepository, DBDocumentTypeDocumentStatusMappingRepository>();
            collection.AddTransient<IEggGradeRepository, DBEggGradeRepository>();
            collection.AddTransient<IEggProductionSystemRepository, DBEggProductionSystemRepository>();
            collection.AddTransient<IEggSizeRepository, DBEggSizeRepository>();
            collection.AddTransient<IEmployeeRepository, DBEmployeeRepository>();
            collection.AddTransient<IInventoryRepository, DBInventoryRepository>();
            collection.AddTransient<ILocationRepository, DBLocationRepository>();
            collection.AddTransient<ILocationTypeRepository, DBLocationTypeRepository>();
            collection.AddTransient<ILotRepository, DBLotRepository>();
            collection.AddTransient<ILotTypeRepository, DBLotTypeRepository>();
            collection.AddTransient<IHandlingUnitRepository, DBHandlingUnitRepository>();
            collection.AddTransient<IHandlingUnitTypeRepository, DBHandlingUnitTypeRepository>();
            collection.AddTransient<IPackagingMaterialAllocationRepository, DBPackagingMaterialAllocationRepository>();
            collection.AddTransient<IPackSpecRepository, DBPackSpecRepository>();
            collection.AddTransient<IPackSpecLevelRepository, DBPackSpecLevelRepository>();
            collection.AddTransient<IPackSpecMaterialRepository, DBPackSpecMaterialRepository>();
            collection.AddTransient<IPackSpecProductRepository, DBPackSpecProductRepository>();
            collection.AddTransient<IProductHandlingUnitTypeMappingRepository, DBProductHandlingUnitTypeMappingRepository>();
            collection.AddTransient<IProductEggSizeMappingRepository, DBProductEggSizeMappingRepository>();
            collection.AddTransient<IProductPackagingRepository, DBProductPackagingRepository>();
            collection.AddTransient<IProductRepository, DBProductRepository>();
            collection.AddTransient<IProductPackagingLineRepository, DBProductPackagingLineRepository>();
            collection.AddTransient<IProductSupplierRepository, DBProductSupplierRepository>();
            collection.AddTransient<IProductTypeRepository, DBProductTypeRepository>();
            collection.AddTransient<ISeriesRepository, DBSeriesRepository>();
            collection.AddTransient<IStockTrackingTypeRepository, DBStockTrackingTypeRepository>();
            collection.AddTransient<ITerminalRepository, DBTerminalRepository>();
            collection.AddTransient<ITerminalScreenRepository, DBTerminalScreenRepository>();
            collection.AddTransient<ITerminalStateRepository, DBTerminalStateRepository>();
            collection.AddTransient<ITerminalTemplateRepository, DBTerminalTemplateRepository>();
            collection.AddTransient<ITerminalTemplateScreenRepository, DBTerminalTemplateScreenRepository>();
            collection.AddTransient<ISupplierRepository, DBSupplierRepository>();
            collection.AddTransient<IUOMRepository, DBUOMRepository>();
            collection.AddTransient<IUOMCategoryRepository, DBUOMCategoryRepository>();
            collection.AddTransient<IUserRepository, DBUserRepository>();
            // A repository or service interface missing from these lists makes any constructor
            // that requests it fail when resolved, with the container throwing
            // InvalidOperationException.
            collection.AddTransient<IVehicleRepository, DBVehicleRepository>();
        }
    }
}
