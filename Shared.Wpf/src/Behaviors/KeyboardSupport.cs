/*
 * Turns a TextBox into a touch-style input. When IsKeyboardEnabled is set true, the box becomes
 * read-only and a preview mouse press opens a modal dialog: a numeric keypad if the box's
 * InputScope includes Digits, otherwise an on-screen keyboard. The dialog starts with the current
 * text and uses the Title attached property as its caption. Its Result replaces the text only when
 * the dialog returns true. The dialog opens later through the dispatcher, after the press has been
 * marked handled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Shared.Wpf.Dialogs;

namespace Shared.Wpf.Behaviors;

public static class KeyboardSupport
{
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.RegisterAttached(
            name: "Title",
            propertyType: typeof(string),
            ownerType: typeof(KeyboardSupport),
            defaultMetadata: new PropertyMetadata(
                defaultValue: string.Empty
            )
        );

    public static readonly DependencyProperty IsKeyboardEnabledProperty =
        DependencyProperty.RegisterAttached(
            name: "IsKeyboardEnabled",
            propertyType: typeof(bool),
            ownerType: typeof(KeyboardSupport),
            defaultMetadata: new PropertyMetadata(
                defaultValue: false,
                propertyChangedCallback: OnIsKeyboardEnabledChanged
            )
        );

    public static string GetTitle(DependencyObject obj)
    {
        return (string)obj.GetValue( TitleProperty );
    }

    public static void SetTitle(DependencyObject obj, string value)
    {
        obj.SetValue( TitleProperty, value );
    }

    public static bool GetIsKeyboardEnabled(DependencyObject obj)
    {
        return (bool)obj.GetValue( IsKeyboardEnabledProperty );
    }

    public static void SetIsKeyboardEnabled(DependencyObject obj, bool value)
    {
        obj.SetValue( IsKeyboardEnabledProperty, value );
    }

    private static void OnIsKeyboardEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if ( d is not TextBox textBox )
        {
            return;
        }

        if ( (bool)e.NewValue )
        {
            // Read-only keeps typing and caret editing out, so the text changes only through a
            // dialog result. Setting the property false removes the handler but leaves IsReadOnly
            // as it is.
            textBox.IsReadOnly = true;
            textBox.PreviewMouseDown += TextBox_MouseDown;
        }
        else
        {
            textBox.PreviewMouseDown -= TextBox_MouseDown;
        }
    }

    private static void TextBox_MouseDown(object sender, MouseButtonEventArgs e)
    {
        if ( sender is not TextBox textBox )
        {
            return;
        }

        // A press whose visual ancestors include a Button, such as one inside the box's template,
        // passes through untouched so that button keeps working.
        if ( e.OriginalSource is DependencyObject source &&
             FindAncestor<Button>( source ) is not null )
        {
            return;
        }

        // Marking the preview event handled stops the TextBox from processing the click itself.
        e.Handled = true;

        // Any Digits entry among the scope names selects the keypad. A box with no InputScope gets
        // the full keyboard.
        bool isDigitsInput = textBox.InputScope?.Names?.Cast<InputScopeName>().Any(n => n.NameValue == InputScopeNameValue.Digits) ?? false;

        // ShowDialog blocks, so it runs at Background priority after the current mouse event has
        // finished rather than inside the handler.
        Application.Current.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Background,
            new Action(
                () =>
                {
                    if ( isDigitsInput )
                    {
                        ShowNumericKeypad( textBox );
                    }
                    else
                    {
                        ShowOnScreenKeyboard( textBox );
                    }

                    textBox.Focusable = true;
                }
            )
        );
    }

    private static void ShowNumericKeypad(TextBox textBox)
    {
        NumericKeypadDialog dialog = new (textBox.Text, GetTitle( textBox ));

        if ( dialog.ShowDialog() == true )
        {
            textBox.Text = dialog.Result;
        }

        // Focus returns to the box whether the dialog was accepted or cancelled.
        textBox.Focus();
    }

    private static void ShowOnScreenKeyboard(TextBox textBox)
    {
        OnScreenKeyboardDialog dialog = new (textBox.Text, GetTitle( textBox ));

        if ( dialog.ShowDialog() == true )
        {
            textBox.Text = dialog.Result;
        }

        textBox.Focus();
    }

    /// <summary>
    /// Walks up the visual tree starting with current itself and returns the first element of type
    /// T, or null once the root has been passed.
    /// </summary>
    private static T? FindAncestor<T>(DependencyObject? current) where T : DependencyObject
    {
        while ( current != null )
        {
            if ( current is T typed )
            {
                return typed;
            }

            current = VisualTreeHelper.GetParent( current );
        }

        return null;
    }
}
