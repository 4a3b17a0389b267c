/*
 * Vehicle entity: a license plate and a description on top of the shared base columns.
 */
namespace Shared.Data.Entities;

public class Vehicle : BaseEntity
{
    public string? LicensePlate { get; set; }
    public string? Description { get; set; }
}
