/*
 * Declares the window factory contract, which the container binds to WindowFactory as a singleton.
 */
namespace Backoffice.Factories;

public interface IWindowFactory
{
}
