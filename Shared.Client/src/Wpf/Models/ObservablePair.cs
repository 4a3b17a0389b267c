using CommunityToolkit.Mvvm.ComponentModel;

namespace Shared.Client.Wpf.Models;

/// <summary>
/// A fixed key with a value a view can change (e.g. a lane and its check box).
/// </summary>
public partial class ObservablePair<TKey, TValue> : ObservableObject
{
    public ObservablePair(TKey key, TValue value)
    {
        Key = key;
        Value = value;
    }

    public TKey Key { get; }

    [ObservableProperty]
    public partial TValue Value { get; set; }
}
