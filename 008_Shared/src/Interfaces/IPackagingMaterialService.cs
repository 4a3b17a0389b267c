namespace Shared.Interfaces;

/// <summary>Registered only; no code calls it.</summary>
public interface IPackagingMaterialService
{
}
