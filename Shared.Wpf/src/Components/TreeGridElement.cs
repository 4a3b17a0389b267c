/*
 * Holds the object bound to one grid row; it may be null.
 */
namespace Shared.Wpf.Components;

public class TreeGridElement
{
    public object? DataItem
    {
        get;
        set;
    }
}
