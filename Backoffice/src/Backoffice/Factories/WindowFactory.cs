/*
 * Serves as the single shared instance the container returns for IWindowFactory.
 */
namespace Backoffice.Factories;

public class WindowFactory : IWindowFactory
{
}
