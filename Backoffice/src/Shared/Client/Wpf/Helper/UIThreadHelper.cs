using System.Windows;

namespace Shared.Client.Wpf.Helper;

/// <summary>
/// Runs work on the WPF dispatcher, e.g. to change collections the views are bound to.
/// </summary>
public static class UIThreadHelper
{
    /// <summary>
    /// Completes when the task the action returns completes.
    /// </summary>
    public static Task RunOnUIThreadAsync(Func<Task> action)
    {
        return Application.Current.Dispatcher.InvokeAsync(action).Task.Unwrap();
    }

    public static Task RunOnUIThreadAsync(Action action)
    {
        return Application.Current.Dispatcher.InvokeAsync(action).Task;
    }
}
