/*
 * Exposes one DbSet per entity table and adjusts the model where the names or types would not
 * match the schema by EF Core convention. The adjustments are two table renames, an enum stored as
 * text in a renamed column, a required key, two unmapped audit columns and three self-references.
 * The services reach these tables through repositories, for example ProductService's product
 * filter and TerminalService's save and reload.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.Entities;

namespace Shared.Data.DbContexts;

/// <summary>
/// The database of a terminal client or of the server. The schema is made by the migrations in
/// the Migrations.Sqlite assembly; the table names here are theirs.
/// </summary>
public class AppDbContext : DbContext
{
    /// <summary>
    /// The provider and connection come entirely from the options the caller registers; the context
    /// adds no configuration of its own.
    /// </summary>
    public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
    {
    }

    /// <summary>
    /// By convention each DbSet property name is also the table name, so Company, UOM, UOMCategory,
    /// EggGraderType and ProductHandlingUnitTypeMapping stay singular unless a mapping below
    /// renames them.
    /// </summary>
    public DbSet<ActivityStatus> ActivityStatuses { get; set; }
    public DbSet<BOM> BOMs { get; set; }
    public DbSet<BOMLine> BOMLines { get; set; }
    public DbSet<Company> Company { get; set; }
    public DbSet<Country> Countries { get; set; }
    public DbSet<Customer> Customers { get; set; }
    public DbSet<Document> Documents { get; set; }
    public DbSet<DocumentLine> DocumentLines { get; set; }
    public DbSet<DocumentLineAllocation> DocumentLineAllocations { get; set; }
    public DbSet<DocumentStatus> DocumentStatuses { get; set; }
    public DbSet<DocumentType> DocumentTypes { get; set; }
    public DbSet<DocumentTypeDocumentStatusMapping> DocumentTypeDocumentStatusMappings { get; set; }
    public DbSet<Driver> Drivers { get; set; }
    public DbSet<EggGrader> EggGraders { get; set; }
    public DbSet<EggGraderProductionSystemMapping> EggGraderProductionSystemMappings { get; set; }
    public DbSet<EggGraderProductMapping> EggGraderProductMappings { get; set; }
    public DbSet<EggGraderType> EggGraderType { get; set; }
    public DbSet<EggGrade> EggGrades { get; set; }
    public DbSet<EggProductionSystem> EggProductionSystems { get; set; }
    public DbSet<EggSize> EggSizes { get; set; }
    public DbSet<Employee> Employees { get; set; }
    public DbSet<HandlingUnit> HandlingUnits { get; set; }
    public DbSet<HandlingUnitProduct> HandlingUnitProducts { get; set; }
    public DbSet<HandlingUnitType> HandlingUnitTypes { get; set; }
    public DbSet<Location> Locations { get; set; }
    public DbSet<LocationType> LocationTypes { get; set; }
    public DbSet<Lot> Lots { get; set; }
    public DbSet<LotType> LotTypes { get; set; }
    public DbSet<PackagingMaterialAllocation> PackagingMaterialAllocations { get; set; }
    public DbSet<PackSpec> PackSpecs { get; set; }
    public DbSet<PackSpecLevel> PackSpecLevels { get; set; }
    public DbSet<PackSpecMaterial> PackSpecMaterials { get; set; }
    public DbSet<PackSpecOperationType> PackSpecOperationTypes { get; set; }
    public DbSet<PackSpecProduct> PackSpecProducts { get; set; }
    public DbSet<Product> Products { get; set; }
    public DbSet<ProductCategory> ProductCategories { get; set; }
    public DbSet<ProductEggSizeMapping> ProductEggSizeMappings { get; set; }
    public DbSet<ProductHandlingUnitTypeMapping> ProductHandlingUnitTypeMapping { get; set; }
    public DbSet<ProductionRun> ProductionRuns { get; set; }
    public DbSet<ProductionRunProduction> ProductionRunProductions { get; set; }
    public DbSet<ProductionState> ProductionStates { get; set; }
    public DbSet<ProductPackaging> ProductPackagings { get; set; }
    public DbSet<ProductPackagingLine> ProductPackagingLines { get; set; }
    public DbSet<ProductSupplier> ProductSuppliers { get; set; }
    public DbSet<ProductType> ProductTypes { get; set; }
    /// <summary>
    /// By convention this set would map to a table called SeriesSet; OnModelCreating points it at
    /// the table Series instead.
    /// </summary>
    public DbSet<Series> SeriesSet { get; set; }
    public DbSet<StockTrackingType> StockTrackingTypes { get; set; }
    public DbSet<Supplier> Suppliers { get; set; }
    public DbSet<SupplierProductType> SupplierProductTypes { get; set; }
    public DbSet<Terminal> Terminals { get; set; }
    public DbSet<TerminalScreen> TerminalScreens { get; set; }
    public DbSet<TerminalState> TerminalStates { get; set; }
    public DbSet<TerminalTemplate> TerminalTemplates { get; set; }
    public DbSet<TerminalTemplateScreen> TerminalTemplateScreens { get; set; }
    public DbSet<TerminalType> TerminalTypes { get; set; }
    public DbSet<UOM> UOM { get; set; }
    public DbSet<UOMCategory> UOMCategory { get; set; }
    public DbSet<User> Users { get; set; }
    public DbSet<Vehicle> Vehicles { get; set; }
    public DbSet<VersionInfo> VersionInfos { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Without this the table name would follow the DbSet property, ActivityStatuses, and would
        // not match the name given here.
        modelBuilder.Entity<ActivityStatus>().ToTable("AtivityStatuses");
        modelBuilder.Entity<Series>().ToTable("Series");

        // The enum is stored as its member name in column OperationTypeCode, so renaming an enum
        // member changes the text that is written, and a stored name that no longer exists fails
        // to convert on read.
        modelBuilder.Entity<DocumentType>().Property(dt => dt.OperationType)
            .HasColumnName("OperationTypeCode")
            .HasConversion<string>();
        // EF treats this key as required although the property is Guid?. That also makes the
        // StockTrackingType relationship required for queries and saves.
        modelBuilder.Entity<Product>().Property(p => p.StockTrackingTypeId).IsRequired();
        // EF neither reads nor writes the two inherited audit columns for this entity, so values
        // set on them are not persisted.
        modelBuilder.Entity<PackagingMaterialAllocation>().Ignore(a => a.CreatedByUserId);
        modelBuilder.Entity<PackagingMaterialAllocation>().Ignore(a => a.UpdatedByUserId);
        // Without navigation properties EF would not see ParentId as a foreign key, so this
        // declares the parent-child link between locations explicitly.
        modelBuilder.Entity<Location>().HasOne<Location>().WithMany().HasForeignKey(l => l.ParentId);
        // The two printer-terminal ids are separate self-references, each with its own foreign
        // key. EF therefore orders saves so a referenced terminal is written before the terminals
        // that point at it.
        modelBuilder.Entity<Terminal>().HasOne<Terminal>().WithMany().HasForeignKey(t => t.DocumentPrinterTerminalId);
        modelBuilder.Entity<Terminal>().HasOne<Terminal>().WithMany().HasForeignKey(t => t.LabelPrinterTerminalId);
    }
}
