/*
 * Pack specification service contract; it declares no members to implement.
 */
namespace Shared.Interfaces;

public interface IPackSpecService
{
}
