/*
 * Vehicle's import and export mapping; the class declares no members of its own.
 */
using Shared.Data.Entities;
using Shared.ImportExport;

namespace Shared.ImportExport.Configurations;

public class VehicleConfiguration : IMappingConfiguration<Vehicle>
{
}
