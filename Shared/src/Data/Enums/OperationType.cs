namespace Shared.Data.Enums;

/// <summary>
/// What a document type does with stock; stored by name in DocumentTypes.OperationTypeCode.
/// </summary>
public enum OperationType
{
    Reception,
    Production,
    Change,
    Selling,
    ReceptionEgg,
    MoveFlockInventory
}
