/*
 * Terminal type service contract; an implementation needs to provide no methods.
 */
namespace Shared.Interfaces;

public interface ITerminalTypeService
{
}
