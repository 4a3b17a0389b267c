using Microsoft.Extensions.DependencyInjection;

namespace Shared.DI.Infrastructure;

/// <summary>
/// Gives code that is not built by the container (view models, windows) the program's services.
/// </summary>
public static class ServiceLocator
{
    private static IServiceProvider? _serviceProvider;

    /// <summary>
    /// Called once at start, before any window or view model is built.
    /// </summary>
    public static void Initialize(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// The registered service; throws when the locator is not set up or <typeparamref name="T"/> is not registered.
    /// </summary>
    public static T GetRequiredService<T>() where T : notnull
    {
        if (_serviceProvider == null)
        {
            throw new InvalidOperationException("ServiceLocator não inicializado");
        }
        return _serviceProvider.GetRequiredService<T>();
    }
}
