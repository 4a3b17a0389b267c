namespace Shared.DB.Interfaces;

/// <summary>Registered only; stock is computed by the inventory service.</summary>
public interface IInventoryRepository
{
}
