/*
 * Builds the starting schema in one step: lookup tables for units, product and egg attributes,
 * statuses and document types; master data for users, employees, drivers, vehicles, suppliers,
 * customers, locations and terminals; and tables for documents, their lines and allocations, lots,
 * handling units, BOMs and production runs. Up first creates every table with its key and foreign
 * keys, then inserts the fixed lookup rows, then adds one index per foreign-key column. Seed rows
 * refer to one another by the Ids written here, so parents are inserted before the rows naming
 * them. Down drops every table again, referencing tables before referenced ones.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    public partial class InitialMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every table created here ends with the same five audit columns: CreatedAt and
            // UpdatedAt are required timestamps stored as TEXT, CreatedByUserId and
            // UpdatedByUserId are optional Guids with no foreign key to Users, and IsDeleted is a
            // required INTEGER holding 0 or 1. Because the user columns are unchecked, deleting a
            // user never fails on account of rows that user created or changed, and those rows
            // keep the old id.
            migrationBuilder.CreateTable(
                name: "UOMCategory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Every primary key in this migration is the Guid column Id stored as TEXT and
                    // declared NOT NULL. SQLite builds an automatic unique index for a primary key
                    // that is not an INTEGER rowid alias, so duplicate Ids are rejected; the
                    // database supplies no default, so each insert, the seed rows below included,
                    // must bring its own Id.
                    table.PrimaryKey("PK_UOMCategory", x => x.Id);
                });

            // Username has no unique index, so the schema accepts two users with the same name,
            // and PasswordHash is optional text, so a row with a null hash can be stored.
            // Employees.UserId and the audit user columns refer here by value only, so nothing in
            // the database stops a user row being deleted.
            migrationBuilder.CreateTable(
                name: "Users",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Username = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    PasswordHash = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Users", x => x.Id);
                });

            // Factor is a required REAL, so a unit cannot be stored without one; the seeded unit
            // has 1.0. UOMCategoryId has no foreign key or index, so a unit may name a category
            // that does not exist, and the seeded unit's link to the seeded category holds only
            // because the two Ids are written equal below.
            migrationBuilder.CreateTable(
                name: "UOM",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Factor = table.Column<double>(type: "REAL", nullable: false),
                    UOMCategoryId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UOM", x => x.Id);
                });

            // Products reference this table through FK_Products_ProductTypes_ProductTypeId, so
            // where SQLite enforces foreign keys a type still used by a product cannot be deleted.
            // Code is optional text with no unique index.
            migrationBuilder.CreateTable(
                name: "ProductTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductTypes", x => x.Id);
                });

            // Products.ProductCategoryId refers here by value only, with no foreign key or index,
            // and no categories are seeded, so the table starts empty and a search of products by
            // category scans Products.
            migrationBuilder.CreateTable(
                name: "ProductCategories",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductCategories", x => x.Id);
                });

            // Starts empty, since nothing is seeded. Products.EggSizeId and
            // ProductEggSizeMappings.EggSizeId both refer here without a foreign key or index, so
            // a size can be deleted while products or mappings still name it.
            migrationBuilder.CreateTable(
                name: "EggSizes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EggSizes", x => x.Id);
                });

            // Code here is a required INTEGER while the other lookup tables use optional text, so
            // every production system needs a number, and no unique index stops two systems
            // sharing one. Products.EggProductionSystemId references this table through a foreign
            // key, while EggGraderProductionSystemMappings refers to it by value only.
            migrationBuilder.CreateTable(
                name: "EggProductionSystems",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EggProductionSystems", x => x.Id);
                });

            // Products.EggGradeId refers here with neither foreign key nor index, so a grade can
            // be deleted while products still name it.
            migrationBuilder.CreateTable(
                name: "EggGrades",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EggGrades", x => x.Id);
                });

            // Products.ActivityStatusId refers to rows of this table without a foreign key, and
            // nothing is seeded, so it starts empty.
            migrationBuilder.CreateTable(
                name: "AtivityStatuses",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AtivityStatuses", x => x.Id);
                });

            // Suppliers, Customers and Company each hold a CountryId that refers here without a
            // foreign key or index; nothing is seeded, so any CountryId written before countries
            // are added names no row.
            migrationBuilder.CreateTable(
                name: "Countries",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Countries", x => x.Id);
                });

            // Locations.LocationTypeId refers here without a foreign key, and nothing is seeded,
            // so a location's type is never checked by the database.
            migrationBuilder.CreateTable(
                name: "LocationTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LocationTypes", x => x.Id);
                });

            // Drivers.VehicleId and Documents.VehicleId both reference this table through foreign
            // keys, so a vehicle named by either cannot be deleted where SQLite enforces them.
            migrationBuilder.CreateTable(
                name: "Vehicles",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    LicensePlate = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Vehicles", x => x.Id);
                });

            // UserId links an employee to a Users row by value only, with no constraint, while
            // Drivers.EmployeeId references this table through a foreign key.
            migrationBuilder.CreateTable(
                name: "Employees",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    UserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Employees", x => x.Id);
                });

            // Six tables hold foreign keys to Products: BOMs, Documents, Lots, DocumentLines,
            // DocumentLineAllocations and BOMLines, so where foreign keys are enforced a product
            // cannot be deleted while any of them names it. Of its own link columns only
            // EggProductionSystemId, ProductTypeId and UOMId are constrained; ProductCategoryId,
            // EggGradeId, EggSizeId and ActivityStatusId accept any value. Reference has no unique
            // index, so two products may share one.
            migrationBuilder.CreateTable(
                name: "Products",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Reference = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    ProductTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductCategoryId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    EggProductionSystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    EggGradeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    EggSizeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ActivityStatusId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Products", x => x.Id);
                    // No foreign key in this migration states a delete action, so SQLite's default
                    // NO ACTION applies to all of them: deleting or rekeying a referenced row
                    // fails while a row still points at it, and a null link always passes. For
                    // instance, a product whose EggProductionSystemId is the seeded system with
                    // Code 2 blocks deleting that system.
                    table.ForeignKey(
                        name: "FK_Products_EggProductionSystems_EggProductionSystemId",
                        column: x => x.EggProductionSystemId,
                        principalTable: "EggProductionSystems",
                        principalColumn: "Id");
                    // ProductTypeId is checked against ProductTypes, so until more rows are added
                    // a product can name only one of the three seeded types, or null.
                    table.ForeignKey(
                        name: "FK_Products_ProductTypes_ProductTypeId",
                        column: x => x.ProductTypeId,
                        principalTable: "ProductTypes",
                        principalColumn: "Id");
                    // After this migration UOM holds one seeded row, so the only non-null UOMId a
                    // product can take at first is that unit's Id.
                    table.ForeignKey(
                        name: "FK_Products_UOM_UOMId",
                        column: x => x.UOMId,
                        principalTable: "UOM",
                        principalColumn: "Id");
                });

            // Code has no unique index and TaxNumber and Address are free text;
            // Documents.SupplierId references this table by foreign key,
            // ProductSuppliers.SupplierId does not.
            migrationBuilder.CreateTable(
                name: "Suppliers",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    TaxNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<string>(type: "TEXT", nullable: true),
                    CountryId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Suppliers", x => x.Id);
                });

            // Documents and Lots reference series through foreign keys, HandlingUnits and
            // Terminals only by value, so only the first two block deleting a series in use.
            migrationBuilder.CreateTable(
                name: "Series",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Series", x => x.Id);
                });

            // ParentId makes locations a tree within this one table, with null marking a top-level
            // location. HasStock and ProducesEggs are required flags; LocationTypeId has no
            // foreign key, and EggProducerCode is optional text. Documents and
            // DocumentLineAllocations both reference this table twice, for origin and destination.
            migrationBuilder.CreateTable(
                name: "Locations",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    LocationTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ParentId = table.Column<Guid>(type: "TEXT", nullable: true),
                    HasStock = table.Column<bool>(type: "INTEGER", nullable: false),
                    ProducesEggs = table.Column<bool>(type: "INTEGER", nullable: false),
                    EggProducerCode = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Locations", x => x.Id);
                    // The self-reference checks only that the parent row exists, so it does not
                    // stop a location naming itself or a loop of parents; a location that still
                    // has children cannot be deleted while foreign keys are enforced.
                    table.ForeignKey(
                        name: "FK_Locations_Locations_ParentId",
                        column: x => x.ParentId,
                        principalTable: "Locations",
                        principalColumn: "Id");
                });

            // A driver may link to one employee and one vehicle, each optional and each checked by
            // a foreign key; LicenseNumber is free text with no uniqueness.
            migrationBuilder.CreateTable(
                name: "Drivers",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    LicenseNumber = table.Column<string>(type: "TEXT", nullable: true),
                    EmployeeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    VehicleId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Drivers", x => x.Id);
                    // Where foreign keys are enforced, an employee linked to a driver cannot be
                    // deleted until that driver is unlinked or removed.
                    table.ForeignKey(
                        name: "FK_Drivers_Employees_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "Employees",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Drivers_Vehicles_VehicleId",
                        column: x => x.VehicleId,
                        principalTable: "Vehicles",
                        principalColumn: "Id");
                });

            // OperationType is the only required string column in this migration, so every
            // document type must name one; the seeded values are ReceptionEgg, Selling, Reception,
            // Production, MoveFlockInventory and Change, stored as plain text and compared as
            // exact strings.
            migrationBuilder.CreateTable(
                name: "DocumentTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    OperationType = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DocumentTypes", x => x.Id);
                });

            // Which statuses apply to which document type, in what order and with which stock
            // flags, is held in DocumentTypeDocumentStatusMappings; this table only lists the
            // statuses. Documents reference it directly, so a document's status is checked only
            // for existence here.
            migrationBuilder.CreateTable(
                name: "DocumentStatuses",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DocumentStatuses", x => x.Id);
                });

            // Same columns as Suppliers; Documents.CustomerId references it through a foreign key,
            // so a customer named on a document cannot be deleted while foreign keys are enforced.
            migrationBuilder.CreateTable(
                name: "Customers",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    TaxNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<string>(type: "TEXT", nullable: true),
                    CountryId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Customers", x => x.Id);
                });

            // A bill of materials names at most one product through ProductId; its component lines
            // are rows of BOMLines, which reference this table, and Documents may also name a BOM.
            migrationBuilder.CreateTable(
                name: "BOMs",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BOMs", x => x.Id);
                    // Where foreign keys are enforced, a product that a BOM names cannot be
                    // deleted until that BOM goes or stops naming it.
                    table.ForeignKey(
                        name: "FK_BOMs_Products_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                });

            // Lots.LotTypeId references this table through a foreign key; the three types seeded
            // below are the only rows at first.
            migrationBuilder.CreateTable(
                name: "LotTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LotTypes", x => x.Id);
                });

            // EggGraders.EggGraderTypeId references this table through a foreign key; no grader
            // types are seeded.
            migrationBuilder.CreateTable(
                name: "EggGraderType",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EggGraderType", x => x.Id);
                });

            // HandlingUnits references this table through a foreign key,
            // ProductHandlingUnitTypeMapping only by value.
            migrationBuilder.CreateTable(
                name: "HandlingUnitTypes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HandlingUnitTypes", x => x.Id);
                });

            // Holds document headers. Number is a required INTEGER and Date a required timestamp,
            // while LayDate, DispatchDate, ProductionDate and ProductionQuantity are optional. No
            // unique index covers Number, alone or with SeriesId. DocumentTypeCode is stored
            // beside DocumentTypeId and nothing in the schema keeps the two in step.
            migrationBuilder.CreateTable(
                name: "Documents",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    DocumentTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DocumentTypeCode = table.Column<string>(type: "TEXT", nullable: true),
                    DocumentStatusId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SeriesId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Number = table.Column<int>(type: "INTEGER", nullable: false),
                    Barcode = table.Column<string>(type: "TEXT", nullable: true),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LayDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    DispatchDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ProductionDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ProductionQuantity = table.Column<double>(type: "REAL", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    BOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SupplierId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DriverId = table.Column<Guid>(type: "TEXT", nullable: true),
                    VehicleId = table.Column<Guid>(type: "TEXT", nullable: true),
                    OriginLocationId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DestinationLocationId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Documents", x => x.Id);
                    // Eleven foreign keys follow, one per link column, each optional and each with
                    // the default NO ACTION, so a document blocks deletion of every row it names.
                    // This first one makes a document's BOMId one of the BOMs rows or null.
                    table.ForeignKey(
                        name: "FK_Documents_BOMs_BOMId",
                        column: x => x.BOMId,
                        principalTable: "BOMs",
                        principalColumn: "Id");
                    // A document may name both a customer and a supplier; nothing in the schema
                    // requires either or limits it to one.
                    table.ForeignKey(
                        name: "FK_Documents_Customers_CustomerId",
                        column: x => x.CustomerId,
                        principalTable: "Customers",
                        principalColumn: "Id");
                    // Origin and destination are two separate constraints on Locations, so each is
                    // checked on its own and either may be null.
                    table.ForeignKey(
                        name: "FK_Documents_Locations_DestinationLocationId",
                        column: x => x.DestinationLocationId,
                        principalTable: "Locations",
                        principalColumn: "Id");
                    // The status is checked only against DocumentStatuses, not against the
                    // mappings for the document's type, so the schema accepts a status that the
                    // type has no mapping row for.
                    table.ForeignKey(
                        name: "FK_Documents_DocumentStatuses_DocumentStatusId",
                        column: x => x.DocumentStatusId,
                        principalTable: "DocumentStatuses",
                        principalColumn: "Id");
                    // DocumentTypeId is checked here, but the DocumentTypeCode stored beside it is
                    // not checked against DocumentTypes.Code.
                    table.ForeignKey(
                        name: "FK_Documents_DocumentTypes_DocumentTypeId",
                        column: x => x.DocumentTypeId,
                        principalTable: "DocumentTypes",
                        principalColumn: "Id");
                    // The driver and the vehicle are referenced independently, so the schema does
                    // not require the document's vehicle to be the driver's own VehicleId.
                    table.ForeignKey(
                        name: "FK_Documents_Drivers_DriverId",
                        column: x => x.DriverId,
                        principalTable: "Drivers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Documents_Locations_OriginLocationId",
                        column: x => x.OriginLocationId,
                        principalTable: "Locations",
                        principalColumn: "Id");
                    // This header-level ProductId is separate from the ProductId on each
                    // DocumentLines and DocumentLineAllocations row, and the schema does not
                    // compare them.
                    table.ForeignKey(
                        name: "FK_Documents_Products_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Documents_Series_SeriesId",
                        column: x => x.SeriesId,
                        principalTable: "Series",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Documents_Suppliers_SupplierId",
                        column: x => x.SupplierId,
                        principalTable: "Suppliers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Documents_Vehicles_VehicleId",
                        column: x => x.VehicleId,
                        principalTable: "Vehicles",
                        principalColumn: "Id");
                });

            // Terminals.TerminalTemplateId and TerminalTemplateScreens.TerminalTemplateId refer
            // here without foreign keys, so deleting a template leaves those references in place.
            migrationBuilder.CreateTable(
                name: "TerminalTemplates",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TerminalTemplates", x => x.Id);
                });

            // IsActive is a required flag, so every screen row states whether it is active; both
            // seeded screens start with true.
            migrationBuilder.CreateTable(
                name: "TerminalScreens",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    IsActive = table.Column<bool>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TerminalScreens", x => x.Id);
                });

            // ProductionRuns and ProductionRunProductions both carry a ProductionStateId that
            // refers here without a foreign key; one state, coded pending, is seeded below.
            migrationBuilder.CreateTable(
                name: "ProductionStates",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductionStates", x => x.Id);
                });

            // A lot's type, series and product are optional and each checked by a foreign key.
            // LayDate is an optional timestamp and EggProducerCode optional text, the same column
            // name Locations uses, with nothing linking the two.
            migrationBuilder.CreateTable(
                name: "Lots",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    LotTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SeriesId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    LayDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    EggProducerCode = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Lots", x => x.Id);
                    // Lot type, product and series are each checked by their own constraint, so a
                    // lot names only existing rows or null in each.
                    table.ForeignKey(
                        name: "FK_Lots_LotTypes_LotTypeId",
                        column: x => x.LotTypeId,
                        principalTable: "LotTypes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Lots_Products_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Lots_Series_SeriesId",
                        column: x => x.SeriesId,
                        principalTable: "Series",
                        principalColumn: "Id");
                });

            // Each grader may have a type; which products and production systems a grader is
            // paired with is held in the two EggGrader mapping tables, which have no foreign keys.
            migrationBuilder.CreateTable(
                name: "EggGraders",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    EggGraderTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EggGraders", x => x.Id);
                    // Where foreign keys are enforced, a grader type cannot be deleted while a
                    // grader names it.
                    table.ForeignKey(
                        name: "FK_EggGraders_EggGraderType_EggGraderTypeId",
                        column: x => x.EggGraderTypeId,
                        principalTable: "EggGraderType",
                        principalColumn: "Id");
                });

            // Counter is a required INTEGER and LabelCode optional text; only HandlingUnitTypeId
            // is checked by a foreign key, while SeriesId and LocationId are plain values, so a
            // handling unit can name a location that does not exist.
            migrationBuilder.CreateTable(
                name: "HandlingUnits",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    HandlingUnitTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SeriesId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Counter = table.Column<int>(type: "INTEGER", nullable: false),
                    LabelCode = table.Column<string>(type: "TEXT", nullable: true),
                    LocationId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HandlingUnits", x => x.Id);
                    // Where foreign keys are enforced, the seeded handling unit type cannot be
                    // deleted while a handling unit still names it.
                    table.ForeignKey(
                        name: "FK_HandlingUnits_HandlingUnitTypes_HandlingUnitTypeId",
                        column: x => x.HandlingUnitTypeId,
                        principalTable: "HandlingUnitTypes",
                        principalColumn: "Id");
                });

            // LineNumber and OriginDocumentLineNumber are required INTEGERs and Quantity and
            // OrderedQuantity required REALs, so every line needs a value in each even with no
            // origin document. OriginDocumentId and OriginDocumentLineId refer to other documents
            // and lines by value only. No unique index covers LineNumber within a document, so two
            // lines of one document may share a number.
            migrationBuilder.CreateTable(
                name: "DocumentLines",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    DocumentId = table.Column<Guid>(type: "TEXT", nullable: true),
                    LineNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    LineType = table.Column<string>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductReference = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    UOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Quantity = table.Column<double>(type: "REAL", nullable: false),
                    OrderedQuantity = table.Column<double>(type: "REAL", nullable: false),
                    OriginDocumentId = table.Column<Guid>(type: "TEXT", nullable: true),
                    OriginDocumentLineId = table.Column<Guid>(type: "TEXT", nullable: true),
                    OriginDocumentLineNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DocumentLines", x => x.Id);
                    // A document that still has lines cannot be deleted while foreign keys are
                    // enforced, because no cascade is declared.
                    table.ForeignKey(
                        name: "FK_DocumentLines_Documents_DocumentId",
                        column: x => x.DocumentId,
                        principalTable: "Documents",
                        principalColumn: "Id");
                    // The line's ProductId is checked against Products, while ProductReference and
                    // Description on the line are separate text that the schema does not compare
                    // with the product row.
                    table.ForeignKey(
                        name: "FK_DocumentLines_Products_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                    // UOMId is stored per line and may differ from the product's own UOMId; the
                    // schema does not compare them, and Quantity is stored as given with no
                    // conversion by Factor.
                    table.ForeignKey(
                        name: "FK_DocumentLines_UOM_UOMId",
                        column: x => x.UOMId,
                        principalTable: "UOM",
                        principalColumn: "Id");
                });

            // Has no links to any other table; Version is optional text and AppliedOn an optional
            // timestamp.
            migrationBuilder.CreateTable(
                name: "VersionInfos",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Version = table.Column<string>(type: "TEXT", nullable: true),
                    AppliedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VersionInfos", x => x.Id);
                });

            // SortOrder is required; neither link has a foreign key or index, and no unique rule
            // stops a screen being listed twice in one template.
            migrationBuilder.CreateTable(
                name: "TerminalTemplateScreens",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    TerminalTemplateId = table.Column<Guid>(type: "TEXT", nullable: true),
                    TerminalScreenId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SortOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TerminalTemplateScreens", x => x.Id);
                });

            // SeriesId, LocationId and TerminalTemplateId are all unchecked references, so a
            // terminal may name rows that do not exist, and nothing stops those rows being
            // deleted.
            migrationBuilder.CreateTable(
                name: "Terminals",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    SeriesId = table.Column<Guid>(type: "TEXT", nullable: true),
                    LocationId = table.Column<Guid>(type: "TEXT", nullable: true),
                    TerminalTemplateId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Terminals", x => x.Id);
                });

            // Pairs products with suppliers by value only; with no unique index, one pair may
            // appear more than once.
            migrationBuilder.CreateTable(
                name: "ProductSuppliers",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SupplierId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductSuppliers", x => x.Id);
                });

            // StartDate and EndDate are both optional timestamps, and nothing in the schema
            // requires EndDate to come after StartDate.
            migrationBuilder.CreateTable(
                name: "ProductionRuns",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    ProductionStateId = table.Column<Guid>(type: "TEXT", nullable: true),
                    StartDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    EndDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductionRuns", x => x.Id);
                });

            // Records a required quantity of a product and lot against a run, with its own
            // ProductionStateId; none of the four link columns has a foreign key.
            migrationBuilder.CreateTable(
                name: "ProductionRunProductions",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    ProductionRunId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    LotId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductionStateId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Quantity = table.Column<double>(type: "REAL", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductionRunProductions", x => x.Id);
                });

            // Pairs a product with a handling unit type and a required quantity, both links by
            // value only.
            migrationBuilder.CreateTable(
                name: "ProductHandlingUnitTypeMapping",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    HandlingUnitTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Quantity = table.Column<double>(type: "REAL", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductHandlingUnitTypeMapping", x => x.Id);
                });

            // Product to egg size pairs with no constraint on either column, so neither side is
            // checked to exist.
            migrationBuilder.CreateTable(
                name: "ProductEggSizeMappings",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    EggSizeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductEggSizeMappings", x => x.Id);
                });

            // This table and EggGraderProductionSystemMappings below pair a grader with a product
            // or a production system by value only; nothing prevents duplicate pairs.
            migrationBuilder.CreateTable(
                name: "EggGraderProductMappings",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    EggGraderId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EggGraderProductMappings", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "EggGraderProductionSystemMappings",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    EggGraderId = table.Column<Guid>(type: "TEXT", nullable: true),
                    EggProductionSystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EggGraderProductionSystemMappings", x => x.Id);
                });

            // Lists, per document type, the statuses it can take: IsInitial and IsFinal mark the
            // starting and ending statuses, SortOrder orders them, and MovesStockOut,
            // MovesStockIn, CanBeSelected and AlowEdit are required flags kept for each pair. Both
            // links are foreign keys, but no unique index stops one status being mapped twice to a
            // type.
            migrationBuilder.CreateTable(
                name: "DocumentTypeDocumentStatusMappings",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    DocumentTypeId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DocumentStatusId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsInitial = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsFinal = table.Column<bool>(type: "INTEGER", nullable: false),
                    SortOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    MovesStockOut = table.Column<bool>(type: "INTEGER", nullable: false),
                    MovesStockIn = table.Column<bool>(type: "INTEGER", nullable: false),
                    CanBeSelected = table.Column<bool>(type: "INTEGER", nullable: false),
                    AlowEdit = table.Column<bool>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DocumentTypeDocumentStatusMappings", x => x.Id);
                    // Where foreign keys are enforced, a status or document type that appears in a
                    // mapping row cannot be deleted until that row is.
                    table.ForeignKey(
                        name: "FK_DocumentTypeDocumentStatusMappings_DocumentStatuses_DocumentStatusId",
                        column: x => x.DocumentStatusId,
                        principalTable: "DocumentStatuses",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_DocumentTypeDocumentStatusMappings_DocumentTypes_DocumentTypeId",
                        column: x => x.DocumentTypeId,
                        principalTable: "DocumentTypes",
                        principalColumn: "Id");
                });

            // Each row belongs to one document line and records a product, lot, unit and required
            // quantity, with origin and destination locations and handling units. All eight link
            // columns carry foreign keys, second only to the eleven on Documents.
            migrationBuilder.CreateTable(
                name: "DocumentLineAllocations",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    DocumentLineId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    LotId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Quantity = table.Column<double>(type: "REAL", nullable: false),
                    OriginLocationId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DestinationLocationId = table.Column<Guid>(type: "TEXT", nullable: true),
                    OriginHandlingUnitId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DestinationHandlingUnitId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DocumentLineAllocations", x => x.Id);
                    // Origin and destination handling units are separate constraints on
                    // HandlingUnits, so a handling unit named on either side cannot be deleted
                    // while foreign keys are enforced.
                    table.ForeignKey(
                        name: "FK_DocumentLineAllocations_HandlingUnits_DestinationHandlingUnitId",
                        column: x => x.DestinationHandlingUnitId,
                        principalTable: "HandlingUnits",
                        principalColumn: "Id");
                    // Destination and origin locations are likewise two constraints on Locations,
                    // each checked on its own and each optional.
                    table.ForeignKey(
                        name: "FK_DocumentLineAllocations_Locations_DestinationLocationId",
                        column: x => x.DestinationLocationId,
                        principalTable: "Locations",
                        principalColumn: "Id");
                    // An allocation belongs to at most one document line, and a line with
                    // allocations cannot be deleted while foreign keys are enforced.
                    table.ForeignKey(
                        name: "FK_DocumentLineAllocations_DocumentLines_DocumentLineId",
                        column: x => x.DocumentLineId,
                        principalTable: "DocumentLines",
                        principalColumn: "Id");
                    // LotId is checked against Lots, so an allocation can only name a lot that
                    // exists, or none.
                    table.ForeignKey(
                        name: "FK_DocumentLineAllocations_Lots_LotId",
                        column: x => x.LotId,
                        principalTable: "Lots",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_DocumentLineAllocations_HandlingUnits_OriginHandlingUnitId",
                        column: x => x.OriginHandlingUnitId,
                        principalTable: "HandlingUnits",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_DocumentLineAllocations_Locations_OriginLocationId",
                        column: x => x.OriginLocationId,
                        principalTable: "Locations",
                        principalColumn: "Id");
                    // The allocation's own ProductId and UOMId are checked against Products and
                    // UOM, but not compared with those on its document line.
                    table.ForeignKey(
                        name: "FK_DocumentLineAllocations_Products_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_DocumentLineAllocations_UOM_UOMId",
                        column: x => x.UOMId,
                        principalTable: "UOM",
                        principalColumn: "Id");
                });

            // Has the Name, TaxNumber, Address and CountryId columns of Suppliers and Customers
            // but no Code, and nothing limits it to one row.
            migrationBuilder.CreateTable(
                name: "Company",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    TaxNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<string>(type: "TEXT", nullable: true),
                    CountryId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Company", x => x.Id);
                });

            // Each component line gives a product, a required ProductQuantity and a unit; all
            // three links, to BOMs, Products and UOM, are foreign keys.
            migrationBuilder.CreateTable(
                name: "BOMLines",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    BOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductQuantity = table.Column<double>(type: "REAL", nullable: false),
                    UOMId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedByUserId = table.Column<Guid>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BOMLines", x => x.Id);
                    // A BOM with lines cannot be deleted while foreign keys are enforced; the
                    // lines must go first.
                    table.ForeignKey(
                        name: "FK_BOMLines_BOMs_BOMId",
                        column: x => x.BOMId,
                        principalTable: "BOMs",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_BOMLines_Products_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Products",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_BOMLines_UOM_UOMId",
                        column: x => x.UOMId,
                        principalTable: "UOM",
                        principalColumn: "Id");
                });

            // Inserted before the unit that names it, so that unit's UOMCategoryId matches an
            // existing row even though no constraint checks it. Seed rows here carry
            // DateTime.MinValue in CreatedAt and UpdatedAt, so they come before every later row
            // when sorted by those dates.
            migrationBuilder.InsertData(
                table: "UOMCategory",
                columns: new[] { "Id", "Code", "Name", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[] { new Guid("1e535e8b-6105-486c-969d-30d87ada556e"), "unit", "Unidades", DateTime.MinValue, null, DateTime.MinValue, null, false });

            // The unit that AddIsSystemBaseUnitToUOM marks as the system base unit.
            migrationBuilder.InsertData(
                table: "UOM",
                columns: new[] { "Id", "Code", "Name", "Factor", "UOMCategoryId", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[] { new Guid("4f36f3fe-f2b6-4e92-8e3f-cce7c21c05d1"), "UN", "Unidade", 1.0, new Guid("1e535e8b-6105-486c-969d-30d87ada556e"), DateTime.MinValue, null, DateTime.MinValue, null, false });

            // Three rows in one call; each inner row of the two-dimensional array is matched to
            // the column list by position.
            migrationBuilder.InsertData(
                table: "ProductTypes",
                columns: new[] { "Id", "Code", "Description", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[,]
                {
                    { new Guid("467fd10f-d2a0-4417-83d1-5a8a3831ee71"), "rawegg", "Ovo Cru", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("8a42fbaa-5142-4648-a902-d9907db2f8c3"), "gradedegg", "Ovo Classificado", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("8a4dabbd-d141-4daf-999d-9d46c0aeb394"), "packagedegg", "Ovo Embalado", DateTime.MinValue, null, DateTime.MinValue, null, false }
                });

            // Three lot types; once seeded, Lots rows can reference them because LotTypeId is
            // checked against this table.
            migrationBuilder.InsertData(
                table: "LotTypes",
                columns: new[] { "Id", "Code", "Description", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[,]
                {
                    { new Guid("eb034807-ad4d-4570-b5ef-7e4b115c785f"), "hatchery", "Pavilhão", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("50ced9ba-350e-4d94-acde-14e39753bfeb"), "production", "Produção", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("1978d9ad-e297-4859-be39-08731bfbc4b6"), "purchased", "Compra", DateTime.MinValue, null, DateTime.MinValue, null, false }
                });

            // Only one handling unit type is seeded, so HandlingUnits rows can be created at once
            // with a checked type.
            migrationBuilder.InsertData(
                table: "HandlingUnitTypes",
                columns: new[] { "Id", "Code", "Description", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[] { new Guid("cd01acda-e418-4196-b80b-f2e429863cf4"), "pallet", "Palete", DateTime.MinValue, null, DateTime.MinValue, null, false });

            migrationBuilder.InsertData(
                table: "ProductionStates",
                columns: new[] { "Id", "Code", "Description", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[] { new Guid("62fed0ab-eaa1-4fcc-9c36-910d68e0a98a"), "pending", "Pendente", DateTime.MinValue, null, DateTime.MinValue, null, false });

            // Code is the first digit of an egg producer code.
            migrationBuilder.InsertData(
                table: "EggProductionSystems",
                columns: new[] { "Id", "Code", "Name", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[,]
                {
                    { new Guid("22d00a39-55a7-40c9-9b3d-725ee3cc0e26"), 0, "Biológica", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("0bd5ca39-2d49-4a13-a272-00b17d92e2d2"), 1, "Ao Ar Livre", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("0b895690-9c81-48ea-a8c0-8209c86b3baa"), 2, "No Solo", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("1ff59cca-cda7-49c8-aad9-bceb0e667323"), 3, "Em Gaiolas", DateTime.MinValue, null, DateTime.MinValue, null, false }
                });

            migrationBuilder.InsertData(
                table: "EggGrades",
                columns: new[] { "Id", "Code", "Description", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[,]
                {
                    { new Guid("00810bea-164e-4f81-ab39-ace600a7876a"), "", "Classe A", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("63a469b5-ddc9-4625-bbf2-8183dac9dd02"), "", "Classe B", DateTime.MinValue, null, DateTime.MinValue, null, false }
                });

            // Both screens are seeded active, but TerminalTemplateScreens starts empty, so no
            // template lists them yet.
            migrationBuilder.InsertData(
                table: "TerminalScreens",
                columns: new[] { "Id", "Code", "Name", "IsActive", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[,]
                {
                    { new Guid("17d7343b-9d23-4e6e-b00e-e05eaa99549c"), "supplierReceipt", "Entrada de Fornecedor", true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("8d83aac4-8d31-4746-b698-82b6dd770813"), "shippingDocument", "Guia de Transporte", true, DateTime.MinValue, null, DateTime.MinValue, null, false }
                });

            // Six statuses: open, finished, closed, canceled, approved and rejected. The mapping
            // rows below reuse these Ids, and their foreign keys need the statuses to exist first,
            // so this insert must run before them.
            migrationBuilder.InsertData(
                table: "DocumentStatuses",
                columns: new[] { "Id", "Code", "Description", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[,]
                {
                    { new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), "open", "Aberto", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), "finished", "Finalizado", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("0746b26c-ce3c-4e1e-bb5a-46813811d377"), "closed", "Fechado", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), "canceled", "Cancelado", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("3ca75168-d4da-41f7-95d1-4654481faee2"), "approved", "Aprovado", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("46a1fc9d-8764-4770-9f8b-e97eaac93431"), "rejected", "Rejeitado", DateTime.MinValue, null, DateTime.MinValue, null, false }
                });

            // Eleven types with two-letter codes; several share an OperationType, for example EC,
            // EX and DF are all Selling, RF, RM and DC all Reception, and GT and AE both Change.
            migrationBuilder.InsertData(
                table: "DocumentTypes",
                columns: new[] { "Id", "Code", "Description", "OperationType", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[,]
                {
                    { new Guid("36ee2dce-beb4-434a-89d7-921cadf8aed2"), "GR", "Recolha de Ovos", "ReceptionEgg", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("4764d6a9-0999-444c-848a-c75010728f35"), "EC", "Encomenda de Cliente", "Selling", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("494c21e5-a289-430d-9c6b-cc152906fe3d"), "RF", "Encomenda a Fornecedor", "Reception", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("5b6c87dd-55c7-49f3-a0ce-b2131d09a190"), "OP", "Ordem de Produção", "Production", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("6d064491-dd82-4862-9c67-f84323ae71ee"), "RM", "Receção de Mercadoria", "Reception", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("705915e7-5ee3-485d-9efb-f2856df97ce8"), "MS", "Movimento de Stock do Bando", "MoveFlockInventory", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("9a8d35a9-db03-4725-9e34-f01ff85d696d"), "GT", "Guia de Transporte", "Change", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("a1bfca22-4622-489a-8cd7-af398c983009"), "AE", "Ajuste de Estoque", "Change", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("e2317d70-68fd-4f8c-99bc-98e16a0fbb7c"), "EX", "Expedição", "Selling", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("e5a5d53f-970e-409c-acfc-e72876b2bf35"), "DF", "Devolução a Fornecedor", "Selling", DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("fde930e4-bcf3-4fc7-a366-103db4b4b355"), "DC", "Devolução de Cliente", "Reception", DateTime.MinValue, null, DateTime.MinValue, null, false }
                });

            // Thirty-five rows giving each of the eleven types its status sequence. Every type
            // starts at open with IsInitial true, SortOrder 1 and AlowEdit true, and has canceled
            // at SortOrder 2 with IsFinal true and every other flag false. SortOrder 3 is finished
            // for ten types and approved for AE; RM adds closed and AE adds rejected at SortOrder
            // 4. Worked example: the EX row for finished sets MovesStockOut true and MovesStockIn
            // false, the OP row sets both true, and the EC and RF rows set both false.
            migrationBuilder.InsertData(
                table: "DocumentTypeDocumentStatusMappings",
                columns: new[] { "Id", "DocumentTypeId", "DocumentStatusId", "IsInitial", "IsFinal", "SortOrder", "MovesStockOut", "MovesStockIn", "CanBeSelected", "AlowEdit", "CreatedAt", "CreatedByUserId", "UpdatedAt", "UpdatedByUserId", "IsDeleted" },
                values: new object[,]
                {
                    { new Guid("937632f7-345e-492d-9699-25312f03e34f"), new Guid("36ee2dce-beb4-434a-89d7-921cadf8aed2"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("5d1dfb9f-8eb7-45ed-bf9d-4ebfc8f02bb1"), new Guid("36ee2dce-beb4-434a-89d7-921cadf8aed2"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("7f293dea-306d-4ef5-b85c-de609c60a99d"), new Guid("36ee2dce-beb4-434a-89d7-921cadf8aed2"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, false, true, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("a30d73a9-2671-4153-9b24-74f6ef016e20"), new Guid("4764d6a9-0999-444c-848a-c75010728f35"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("78649a02-80e5-4cb1-8ba0-909fd145740a"), new Guid("4764d6a9-0999-444c-848a-c75010728f35"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("14ce3d43-37a6-4102-ad45-409173dd4e10"), new Guid("4764d6a9-0999-444c-848a-c75010728f35"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, false, false, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("4c6b9c22-7704-4cb7-a99e-561eee69ebd7"), new Guid("494c21e5-a289-430d-9c6b-cc152906fe3d"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("eb46fdc5-5147-486d-88eb-584c1917ca15"), new Guid("494c21e5-a289-430d-9c6b-cc152906fe3d"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("32661102-96d6-44d0-a6aa-c0239f16fe04"), new Guid("494c21e5-a289-430d-9c6b-cc152906fe3d"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, false, false, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("b5b0e929-ba0e-49f6-854d-8c810d337ddc"), new Guid("5b6c87dd-55c7-49f3-a0ce-b2131d09a190"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("06510c7f-3313-4e62-a020-5d3b2ca657ec"), new Guid("5b6c87dd-55c7-49f3-a0ce-b2131d09a190"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("586d42f6-1015-4614-b6dd-ba7aafd97c9d"), new Guid("5b6c87dd-55c7-49f3-a0ce-b2131d09a190"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, true, true, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("31ece52c-3851-41fa-bf77-9c3089fe1e55"), new Guid("6d064491-dd82-4862-9c67-f84323ae71ee"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("3f11d681-f43f-44cd-99f2-36beeb520bc8"), new Guid("6d064491-dd82-4862-9c67-f84323ae71ee"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("2be47420-4a45-45d8-8749-b4491bd36b70"), new Guid("6d064491-dd82-4862-9c67-f84323ae71ee"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, false, true, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("d7ff7c16-420e-430c-9d5f-ca478c3097eb"), new Guid("6d064491-dd82-4862-9c67-f84323ae71ee"), new Guid("0746b26c-ce3c-4e1e-bb5a-46813811d377"), false, true, 4, false, true, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("71a1143d-4722-446a-a21f-74dcf44c6898"), new Guid("705915e7-5ee3-485d-9efb-f2856df97ce8"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("f33ab83c-1e67-486b-8e40-eb69398874b0"), new Guid("705915e7-5ee3-485d-9efb-f2856df97ce8"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("f0fb09d6-6f9e-48f7-8867-58f02b7d90d0"), new Guid("705915e7-5ee3-485d-9efb-f2856df97ce8"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, true, true, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("d2d071b9-9011-49f3-a5b5-2130a5ca09a8"), new Guid("9a8d35a9-db03-4725-9e34-f01ff85d696d"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("f04bf044-9fbf-47a6-a1e7-fb68753cbde2"), new Guid("9a8d35a9-db03-4725-9e34-f01ff85d696d"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("68254028-c47e-4685-a474-18b4b629f909"), new Guid("9a8d35a9-db03-4725-9e34-f01ff85d696d"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, true, true, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("a86d206f-2975-402b-b4e9-1388bd7f27ee"), new Guid("a1bfca22-4622-489a-8cd7-af398c983009"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("2707d9c7-eab5-4c25-b4b4-5b48ef3c6e04"), new Guid("a1bfca22-4622-489a-8cd7-af398c983009"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("327ae01d-bdac-40e5-818c-03866fc9e3b8"), new Guid("a1bfca22-4622-489a-8cd7-af398c983009"), new Guid("3ca75168-d4da-41f7-95d1-4654481faee2"), false, true, 3, true, true, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("8646ed3a-0c23-4859-a223-118caee8f12f"), new Guid("a1bfca22-4622-489a-8cd7-af398c983009"), new Guid("46a1fc9d-8764-4770-9f8b-e97eaac93431"), false, true, 4, false, false, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("6c50e100-36a3-4ecc-a125-f5b0f73aac76"), new Guid("e2317d70-68fd-4f8c-99bc-98e16a0fbb7c"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("be22c9ad-5e33-4f78-a1cd-93c21a1a1d43"), new Guid("e2317d70-68fd-4f8c-99bc-98e16a0fbb7c"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("d0084c48-d54a-49eb-bb27-1cbb22938ca4"), new Guid("e2317d70-68fd-4f8c-99bc-98e16a0fbb7c"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, true, false, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("3f57bc9b-a0d6-44f9-9241-fdc4af67ce52"), new Guid("e5a5d53f-970e-409c-acfc-e72876b2bf35"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("f5107932-3390-4790-b5fe-60129bb940b0"), new Guid("e5a5d53f-970e-409c-acfc-e72876b2bf35"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("a36bf82d-a4a3-44d1-826f-8b5237bd4651"), new Guid("e5a5d53f-970e-409c-acfc-e72876b2bf35"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, true, false, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("465e9e1a-a133-4509-810b-642b7c7cc301"), new Guid("fde930e4-bcf3-4fc7-a366-103db4b4b355"), new Guid("b989148d-c484-4440-b330-ce5d61e9f7f7"), true, false, 1, false, false, true, true, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("5b23327d-b79a-4d83-ad8f-40d5eb2090ae"), new Guid("fde930e4-bcf3-4fc7-a366-103db4b4b355"), new Guid("b894ba67-583e-4d5c-a308-fad694117e82"), false, true, 2, false, false, false, false, DateTime.MinValue, null, DateTime.MinValue, null, false },
                    { new Guid("f66823fd-26d3-4697-84c2-af3cebd0c4a7"), new Guid("fde930e4-bcf3-4fc7-a366-103db4b4b355"), new Guid("3982ac28-ce1c-4f05-8e7b-0e67c6908324"), false, true, 3, false, true, true, false, DateTime.MinValue, null, DateTime.MinValue, null, false }
                });

            // One index is created for each foreign-key column, after the seed inserts, and no
            // other column gets one. SQLite does not index a referencing column on its own, so
            // without these, deleting or rekeying a referenced row would scan the whole child
            // table to check the constraint; for example, deleting a UOM row checks Products,
            // DocumentLines, DocumentLineAllocations and BOMLines, each through its UOMId index
            // below.
            migrationBuilder.CreateIndex(
                name: "IX_Products_EggProductionSystemId",
                table: "Products",
                column: "EggProductionSystemId");

            // Lets product lookups by type, and the check on a product type delete, use the index
            // instead of scanning Products.
            migrationBuilder.CreateIndex(
                name: "IX_Products_ProductTypeId",
                table: "Products",
                column: "ProductTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Products_UOMId",
                table: "Products",
                column: "UOMId");

            // Lets the children of a location be found without scanning Locations, and lets SQLite
            // check a location delete against its children quickly.
            migrationBuilder.CreateIndex(
                name: "IX_Locations_ParentId",
                table: "Locations",
                column: "ParentId");

            // Both Drivers link columns are indexed, so deleting an employee or a vehicle checks
            // drivers by index.
            migrationBuilder.CreateIndex(
                name: "IX_Drivers_EmployeeId",
                table: "Drivers",
                column: "EmployeeId");

            migrationBuilder.CreateIndex(
                name: "IX_Drivers_VehicleId",
                table: "Drivers",
                column: "VehicleId");

            // Lets a product's BOMs be found, and a product delete be checked against BOMs,
            // without a scan.
            migrationBuilder.CreateIndex(
                name: "IX_BOMs_ProductId",
                table: "BOMs",
                column: "ProductId");

            // Documents gets an index for each of its eleven foreign-key columns, from here
            // through VehicleId.
            migrationBuilder.CreateIndex(
                name: "IX_Documents_BOMId",
                table: "Documents",
                column: "BOMId");

            migrationBuilder.CreateIndex(
                name: "IX_Documents_CustomerId",
                table: "Documents",
                column: "CustomerId");

            migrationBuilder.CreateIndex(
                name: "IX_Documents_DestinationLocationId",
                table: "Documents",
                column: "DestinationLocationId");

            // Indexed, so documents in a given status can be listed without a full scan of
            // Documents.
            migrationBuilder.CreateIndex(
                name: "IX_Documents_DocumentStatusId",
                table: "Documents",
                column: "DocumentStatusId");

            migrationBuilder.CreateIndex(
                name: "IX_Documents_DocumentTypeId",
                table: "Documents",
                column: "DocumentTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Documents_DriverId",
                table: "Documents",
                column: "DriverId");

            migrationBuilder.CreateIndex(
                name: "IX_Documents_OriginLocationId",
                table: "Documents",
                column: "OriginLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_Documents_ProductId",
                table: "Documents",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_Documents_SeriesId",
                table: "Documents",
                column: "SeriesId");

            migrationBuilder.CreateIndex(
                name: "IX_Documents_SupplierId",
                table: "Documents",
                column: "SupplierId");

            migrationBuilder.CreateIndex(
                name: "IX_Documents_VehicleId",
                table: "Documents",
                column: "VehicleId");

            // Lots gets an index on each of its three foreign-key columns.
            migrationBuilder.CreateIndex(
                name: "IX_Lots_LotTypeId",
                table: "Lots",
                column: "LotTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Lots_ProductId",
                table: "Lots",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_Lots_SeriesId",
                table: "Lots",
                column: "SeriesId");

            migrationBuilder.CreateIndex(
                name: "IX_EggGraders_EggGraderTypeId",
                table: "EggGraders",
                column: "EggGraderTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_HandlingUnits_HandlingUnitTypeId",
                table: "HandlingUnits",
                column: "HandlingUnitTypeId");

            // DocumentId on lines is indexed, so a document's lines can be read without a scan.
            migrationBuilder.CreateIndex(
                name: "IX_DocumentLines_DocumentId",
                table: "DocumentLines",
                column: "DocumentId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentLines_ProductId",
                table: "DocumentLines",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentLines_UOMId",
                table: "DocumentLines",
                column: "UOMId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentTypeDocumentStatusMappings_DocumentStatusId",
                table: "DocumentTypeDocumentStatusMappings",
                column: "DocumentStatusId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentTypeDocumentStatusMappings_DocumentTypeId",
                table: "DocumentTypeDocumentStatusMappings",
                column: "DocumentTypeId");

            // Eight indexes for DocumentLineAllocations, one per foreign key, including both
            // handling unit and both location columns.
            migrationBuilder.CreateIndex(
                name: "IX_DocumentLineAllocations_DestinationHandlingUnitId",
                table: "DocumentLineAllocations",
                column: "DestinationHandlingUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentLineAllocations_DestinationLocationId",
                table: "DocumentLineAllocations",
                column: "DestinationLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentLineAllocations_DocumentLineId",
                table: "DocumentLineAllocations",
                column: "DocumentLineId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentLineAllocations_LotId",
                table: "DocumentLineAllocations",
                column: "LotId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentLineAllocations_OriginHandlingUnitId",
                table: "DocumentLineAllocations",
                column: "OriginHandlingUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentLineAllocations_OriginLocationId",
                table: "DocumentLineAllocations",
                column: "OriginLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentLineAllocations_ProductId",
                table: "DocumentLineAllocations",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentLineAllocations_UOMId",
                table: "DocumentLineAllocations",
                column: "UOMId");

            // The last three indexes cover the links from BOMLines to BOMs, Products and UOM.
            migrationBuilder.CreateIndex(
                name: "IX_BOMLines_BOMId",
                table: "BOMLines",
                column: "BOMId");

            migrationBuilder.CreateIndex(
                name: "IX_BOMLines_ProductId",
                table: "BOMLines",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_BOMLines_UOMId",
                table: "BOMLines",
                column: "UOMId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops every table created in Up, children before the tables they reference.
            // With foreign keys enforced, SQLite's DROP TABLE first deletes the table's rows and
            // checks them against referencing tables, so this order keeps any remaining row from
            // blocking a drop. Indexes and seeded rows go with their tables, which is why there
            // are no DropIndex or DeleteData calls.
            migrationBuilder.DropTable(
                name: "BOMLines");

            migrationBuilder.DropTable(
                name: "Company");

            // Dropped before DocumentLines, HandlingUnits, Lots, Locations, Products and UOM, all
            // of which it references.
            migrationBuilder.DropTable(
                name: "DocumentLineAllocations");

            // Mappings are dropped before DocumentStatuses and DocumentTypes, which they
            // reference.
            migrationBuilder.DropTable(
                name: "DocumentTypeDocumentStatusMappings");

            migrationBuilder.DropTable(
                name: "EggGraderProductionSystemMappings");

            migrationBuilder.DropTable(
                name: "EggGraderProductMappings");

            migrationBuilder.DropTable(
                name: "ProductEggSizeMappings");

            migrationBuilder.DropTable(
                name: "ProductHandlingUnitTypeMapping");

            migrationBuilder.DropTable(
                name: "ProductionRunProductions");

            migrationBuilder.DropTable(
                name: "ProductionRuns");

            migrationBuilder.DropTable(
                name: "ProductSuppliers");

            // Terminals, TerminalTemplateScreens, ProductSuppliers and the other tables without
            // foreign keys could go in any order, since nothing references them.
            migrationBuilder.DropTable(
                name: "Terminals");

            migrationBuilder.DropTable(
                name: "TerminalTemplateScreens");

            migrationBuilder.DropTable(
                name: "VersionInfos");

            // DocumentLines goes after DocumentLineAllocations, which references it, and before
            // Documents, which it references.
            migrationBuilder.DropTable(
                name: "DocumentLines");

            // HandlingUnits goes after DocumentLineAllocations and before HandlingUnitTypes.
            migrationBuilder.DropTable(
                name: "HandlingUnits");

            // EggGraders goes before EggGraderType, which it references.
            migrationBuilder.DropTable(
                name: "EggGraders");

            // Lots goes after DocumentLineAllocations, which references it, and before LotTypes,
            // Series and Products, which it references.
            migrationBuilder.DropTable(
                name: "Lots");

            migrationBuilder.DropTable(
                name: "ProductionStates");

            migrationBuilder.DropTable(
                name: "TerminalScreens");

            migrationBuilder.DropTable(
                name: "TerminalTemplates");

            // Documents is dropped before BOMs, Customers, DocumentStatuses, DocumentTypes,
            // Drivers, Locations, Series, Suppliers and Products.
            migrationBuilder.DropTable(
                name: "Documents");

            migrationBuilder.DropTable(
                name: "HandlingUnitTypes");

            migrationBuilder.DropTable(
                name: "EggGraderType");

            migrationBuilder.DropTable(
                name: "LotTypes");

            // BOMs goes after BOMLines and Documents, which reference it, and before Products.
            migrationBuilder.DropTable(
                name: "BOMs");

            migrationBuilder.DropTable(
                name: "Customers");

            migrationBuilder.DropTable(
                name: "DocumentStatuses");

            migrationBuilder.DropTable(
                name: "DocumentTypes");

            // Drivers follows Documents and precedes Employees and Vehicles.
            migrationBuilder.DropTable(
                name: "Drivers");

            // Locations goes once Documents and DocumentLineAllocations, which reference it, are
            // gone.
            migrationBuilder.DropTable(
                name: "Locations");

            migrationBuilder.DropTable(
                name: "Series");

            migrationBuilder.DropTable(
                name: "Suppliers");

            // Products follows all six tables that hold foreign keys to it.
            migrationBuilder.DropTable(
                name: "Products");

            migrationBuilder.DropTable(
                name: "Employees");

            migrationBuilder.DropTable(
                name: "Vehicles");

            migrationBuilder.DropTable(
                name: "LocationTypes");

            migrationBuilder.DropTable(
                name: "Countries");

            migrationBuilder.DropTable(
                name: "AtivityStatuses");

            migrationBuilder.DropTable(
                name: "EggGrades");

            // EggProductionSystems, ProductTypes and UOM go after Products, which references all
            // three.
            migrationBuilder.DropTable(
                name: "EggProductionSystems");

            migrationBuilder.DropTable(
                name: "EggSizes");

            migrationBuilder.DropTable(
                name: "ProductCategories");

            migrationBuilder.DropTable(
                name: "ProductTypes");

            // UOM also waits for DocumentLines, DocumentLineAllocations and BOMLines, which
            // reference it.
            migrationBuilder.DropTable(
                name: "UOM");

            migrationBuilder.DropTable(
                name: "Users");

            // Dropped last; its seeded category goes with it.
            migrationBuilder.DropTable(
                name: "UOMCategory");
        }
    }
}
