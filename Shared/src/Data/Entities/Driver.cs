/*
 * Driver with a licence number, optionally tied to an Employee and a Vehicle by id plus
 * navigation.
 */
namespace Shared.Data.Entities;

public class Driver : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
    public string? LicenseNumber { get; set; }
    public Guid? EmployeeId { get; set; }
    public Employee? Employee { get; set; }
    public Guid? VehicleId { get; set; }
    public Vehicle? Vehicle { get; set; }
}
