/*
 * Driver's import and export mapping, which MappingProvider would store under typeof(Driver).
 */
using Shared.Data.Entities;
using Shared.ImportExport;

namespace Shared.ImportExport.Configurations;

public class DriverConfiguration : IMappingConfiguration<Driver>
{
}
