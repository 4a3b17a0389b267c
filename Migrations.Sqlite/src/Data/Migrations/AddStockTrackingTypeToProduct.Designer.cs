using Shared.Data.DbContexts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250506105913_AddStockTrackingTypeToProduct")]
    public partial class AddStockTrackingTypeToProduct : Migration
    {
        /// <summary>
        /// The tables this migration rebuilds, as they stand after it (SQLite rebuilds a table
        /// to change its keys or columns); the tables they reference appear by their key only.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.Entity("Shared.Data.Entities.EggProductionSystem", b =>
                {
                    b.Property<Guid?>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("EggProductionSystems");
                });

            modelBuilder.Entity("Shared.Data.Entities.ProductType", b =>
                {
                    b.Property<Guid?>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("ProductTypes");
                });

            modelBuilder.Entity("Shared.Data.Entities.StockTrackingType", b =>
                {
                    b.Property<Guid?>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");
                    b.Property<string>("Code").HasColumnType("TEXT");
                    b.Property<string>("Description").HasColumnType("TEXT");
                    b.Property<DateTime>("CreatedAt").HasColumnType("TEXT");
                    b.Property<Guid?>("CreatedByUserId").HasColumnType("TEXT");
                    b.Property<DateTime>("UpdatedAt").HasColumnType("TEXT");
                    b.Property<Guid?>("UpdatedByUserId").HasColumnType("TEXT");
                    b.Property<bool>("IsDeleted").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("StockTrackingTypes");
                });

            modelBuilder.Entity("Shared.Data.Entities.UOM", b =>
                {
                    b.Property<Guid?>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("UOM");
                });

            modelBuilder.Entity("Shared.Data.Entities.Product", b =>
                {
                    b.Property<Guid?>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");
                    b.Property<string>("Reference").HasColumnType("TEXT");
                    b.Property<string>("Description").HasColumnType("TEXT");
                    b.Property<Guid?>("ProductTypeId").HasColumnType("TEXT");
                    b.Property<Guid?>("ProductCategoryId").HasColumnType("TEXT");
                    b.Property<Guid?>("UOMId").HasColumnType("TEXT");
                    b.Property<Guid?>("EggProductionSystemId").HasColumnType("TEXT");
                    b.Property<Guid?>("EggGradeId").HasColumnType("TEXT");
                    b.Property<Guid?>("EggSizeId").HasColumnType("TEXT");
                    b.Property<Guid?>("ActivityStatusId").HasColumnType("TEXT");
                    b.Property<Guid?>("StockTrackingTypeId").HasColumnType("TEXT");
                    b.Property<DateTime>("CreatedAt").HasColumnType("TEXT");
                    b.Property<Guid?>("CreatedByUserId").HasColumnType("TEXT");
                    b.Property<DateTime>("UpdatedAt").HasColumnType("TEXT");
                    b.Property<Guid?>("UpdatedByUserId").HasColumnType("TEXT");
                    b.Property<bool>("IsDeleted").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("EggProductionSystemId");

                    b.HasIndex("ProductTypeId");

                    b.HasIndex("StockTrackingTypeId");

                    b.HasIndex("UOMId");

                    b.ToTable("Products");
                });

            modelBuilder.Entity("Shared.Data.Entities.Product", b =>
                {
                    b.HasOne("Shared.Data.Entities.EggProductionSystem", null)
                        .WithMany()
                        .HasForeignKey("EggProductionSystemId");

                    b.HasOne("Shared.Data.Entities.ProductType", null)
                        .WithMany()
                        .HasForeignKey("ProductTypeId");

                    b.HasOne("Shared.Data.Entities.StockTrackingType", null)
                        .WithMany()
                        .HasForeignKey("StockTrackingTypeId");

                    b.HasOne("Shared.Data.Entities.UOM", null)
                        .WithMany()
                        .HasForeignKey("UOMId");
                });
#pragma warning restore 612, 618
        }
    }
}
