/*
 * An attached boolean that, once set true on a DataGridRow, replaces a TreeGridElement data
 * context with that element's DataItem. It does this immediately and again each time the row's
 * data context changes afterwards, so the row's bindings resolve against the wrapped item.
 */
using System.Windows;
using System.Windows.Controls;
using Shared.Wpf.Components;

namespace Shared.Wpf.Behaviors;

public static class DataGridRowHelper
{
    public static readonly DependencyProperty BindDataContextProperty =
        DependencyProperty.RegisterAttached(
            name: "BindDataContext",
            propertyType: typeof(bool),
            ownerType: typeof(DataGridRowHelper),
            defaultMetadata: new PropertyMetadata(
                defaultValue: false,
                propertyChangedCallback: OnBindDataContextChanged
            )
        );

    public static bool GetBindDataContext(DependencyObject obj)
    {
        return (bool)obj.GetValue(BindDataContextProperty);
    }

    public static void SetBindDataContext(DependencyObject obj, bool value)
    {
        obj.SetValue(BindDataContextProperty, value);
    }

    private static void OnBindDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is DataGridRow row && e.NewValue is bool bind && bind)
        {
            row.DataContextChanged += Row_DataContextChanged;
            // Applied at once because the row may already hold its context before the event is
            // wired.
            UpdateRowDataContext( row );
        }
    }

    private static void Row_DataContextChanged(object? sender, DependencyPropertyChangedEventArgs e)
    {
        if ( sender is DataGridRow row )
        {
            UpdateRowDataContext( row );
        }
    }

    private static void UpdateRowDataContext(DataGridRow row)
    {
        if ( row.DataContext is TreeGridElement element )
        {
            // Assigning DataItem raises DataContextChanged again. The re-entry stops at the type
            // test because the new context is no longer a TreeGridElement, unless DataItem is
            // itself one.
            row.DataContext = element.DataItem;
        }
    }
}
