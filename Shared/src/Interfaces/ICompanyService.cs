/*
 * Company service contract; an implementation needs to provide no methods.
 */
namespace Shared.Interfaces;

public interface ICompanyService
{
}
