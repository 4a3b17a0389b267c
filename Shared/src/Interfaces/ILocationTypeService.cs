/*
 * Location type service contract; it declares no members to implement.
 */
namespace Shared.Interfaces;

public interface ILocationTypeService
{
}
