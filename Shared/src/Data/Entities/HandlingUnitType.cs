namespace Shared.Data.Entities;

public class HandlingUnitType : BaseEntity
{
    /// <summary>Code of the pallet handling-unit type.</summary>
    public const string Pallet = "pallet";

    public string? Code { get; set; }
    public string? Description { get; set; }
}
