/*
 * Employee with a code, a name and an optional user id without navigation.
 */
namespace Shared.Data.Entities;

public class Employee : BaseEntity
{
    public string? Code { get; set; }
    public string? Name { get; set; }
    public Guid? UserId { get; set; }
}
