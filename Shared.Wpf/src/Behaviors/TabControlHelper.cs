/*
 * Keeps a TabControl's selection on a visible tab. With AutoSelectFirstVisible true, each
 * generated TabItem container is watched for IsVisibleChanged. Whenever one changes while the
 * selected item is not a visible TabItem, the first visible container's item is selected, or
 * nothing if none is visible. Subscriptions are made on Loaded, both for existing containers and,
 * through the generator's StatusChanged, for containers generated later. Unloaded removes the
 * stored generator handler and unhooks the containers.
 */
using System.Windows;
using System.Windows.Controls;

namespace Shared.Wpf.Behaviors;

public static class TabControlHelper
{
    public static readonly DependencyProperty AutoSelectFirstVisibleProperty =
        DependencyProperty.RegisterAttached(
            name: "AutoSelectFirstVisible",
            propertyType: typeof(bool),
            ownerType: typeof(TabControlHelper),
            defaultMetadata: new PropertyMetadata(
                defaultValue: false,
                propertyChangedCallback: OnEnableChanged
            )
        );

    // The StatusChanged handler that HookGenerator added, kept so that Unloaded removes that same handler.
    private static readonly DependencyProperty StatusChangedHandlerProperty =
        DependencyProperty.RegisterAttached( "StatusChangedHandler", typeof(EventHandler), typeof(TabControlHelper) );

    public static bool GetAutoSelectFirstVisible(DependencyObject obj)
    {
        return (bool)obj.GetValue( AutoSelectFirstVisibleProperty );
    }

    public static void SetAutoSelectFirstVisible(DependencyObject obj, bool value)
    {
        obj.SetValue( AutoSelectFirstVisibleProperty, value );
    }

    private static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if ( d is not TabControl tabControl )
        {
            return;
        }

        if ( (bool)e.NewValue )
        {
            // Work waits for Loaded, when containers can exist, and it repeats on every reload
            // because Loaded and Unloaded are paired here.
            tabControl.Loaded += TabControl_Loaded;
            tabControl.Unloaded += TabControl_Unloaded;
        }
        else
        {
            tabControl.Loaded   -= TabControl_Loaded;
            tabControl.Unloaded -= TabControl_Unloaded;
        }
    }

    private static void TabControl_Loaded(object sender, RoutedEventArgs e)
    {
        TabControl tabControl = (TabControl)sender;

        HookGenerator( tabControl );
        HookContainers( tabControl );
    }

    private static void TabControl_Unloaded(object sender, RoutedEventArgs e)
    {
        TabControl tabControl = (TabControl)sender;

        // If no handler was stored, the cast yields null and the removal does nothing.
        tabControl.ItemContainerGenerator.StatusChanged -= (EventHandler?)tabControl.GetValue( StatusChangedHandlerProperty );
        UnhookContainers( tabControl );
    }

    private static void HookGenerator(TabControl tabControl)
    {
        // The closure captures this tabControl, so each control gets its own handler. It re-hooks
        // on every ContainersGenerated status, and the remove-then-add in HookContainers keeps
        // that from stacking subscriptions.
        EventHandler handler = (s, ev) =>
                                                           {
                                                               if ( tabControl.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated )
                                                               {
                                                                   HookContainers( tabControl );
                                                               }
                                                           };
        tabControl.SetValue( StatusChangedHandlerProperty, handler );
        tabControl.ItemContainerGenerator.StatusChanged += handler;
    }

    private static void HookContainers(TabControl tabControl)
    {
        foreach ( object item in tabControl.Items )
        {
            // ContainerFromItem gives null for items whose containers are not generated yet. Those
            // are picked up on a later StatusChanged.
            if ( tabControl.ItemContainerGenerator.ContainerFromItem( item ) is TabItem tab )
            {
                // vérifie qu’on ne double pas
                tab.IsVisibleChanged -= Tab_IsVisibleChanged;
                tab.IsVisibleChanged += Tab_IsVisibleChanged;
            }
        }
    }

    private static void UnhookContainers(TabControl tabControl)
    {
        foreach ( object item in tabControl.Items )
        {
            if ( tabControl.ItemContainerGenerator.ContainerFromItem( item ) is TabItem tab )
            {
                tab.IsVisibleChanged -= Tab_IsVisibleChanged;
            }
        }
    }

    private static void Tab_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if ( sender is not TabItem tab )
        {
            return;
        }

        if ( ItemsControl.ItemsControlFromItemContainer( tab ) is not TabControl tabControl )
        {
            return;
        }

        // SelectedItem is a TabItem only when tabs are declared directly as items. With data-bound
        // items it is the data object, so current is null and the search below runs on every
        // visibility change.
        TabItem? current = tabControl.SelectedItem as TabItem;

        // si l’onglet actuel est caché ou pas TabItem, on se replie au premier visible
        if ( current is null || current.Visibility != Visibility.Visible )
        {
            // Example: tabs A, B and C with B selected. When B is collapsed, its IsVisibleChanged
            // fires, B is not Visible, and the loop selects A if A is Visible, otherwise C.
            SelectFirstVisible( tabControl );
        }
    }

    private static void SelectFirstVisible(TabControl tabControl)
    {
        foreach ( object item in tabControl.Items )
        {
            // Visibility is tested rather than IsVisible, so a tab set Visible still counts even
            // when an ancestor hides it.
            if ( tabControl.ItemContainerGenerator.ContainerFromItem( item ) is TabItem tab &&
                 tab.Visibility == Visibility.Visible )
            {
                // Selecting by item rather than by container works for both declared TabItems and
                // data-bound items.
                tabControl.SelectedItem = item;

                return;
            }
        }

        // si plus aucun visible, on peut tout déselectionner :
        tabControl.SelectedIndex = -1;
    }
}
