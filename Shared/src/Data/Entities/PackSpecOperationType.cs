/*
 * Links a PackSpec to an operation type by code string, not by id.
 */
namespace Shared.Data.Entities;

public class PackSpecOperationType : BaseEntity
{
    public Guid? PackSpecId { get; set; }
    public string? OperationTypeCode { get; set; }
}
