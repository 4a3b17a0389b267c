/*
 * On-screen keyboard window for editing text by touch. The constructor builds one centred row of
 * buttons per Rows string. Keys, space and backspace all edit at the caret rather than at the end
 * of the text. Insert and Backspace_Click set the caret again after rewriting Text, so typing
 * continues where it was. OK copies the text to Result and closes with a true DialogResult.
 */
using System.Windows;
using System.Windows.Controls;

namespace Shared.Wpf.Dialogs;

public partial class OnScreenKeyboardDialog : Window
{
    /// <summary>
    /// Only digits and lower-case letters. Each character becomes one key whose content is the text
    /// it inserts.
    /// </summary>
    private static readonly string[] Rows = [ "1234567890", "qwertyuiop", "asdfghjkl", "zxcvbnm" ];

    public string Result
    {
        get;
        private set;
    } = string.Empty;

    public OnScreenKeyboardDialog(string text, string title)
    {
        InitializeComponent();

        Title = title;
        InputBox.Text = text;
        // The caret starts at the end, so the first keys extend the given text.
        InputBox.CaretIndex = text.Length;

        foreach ( string row in Rows )
        {
            StackPanel rowPanel = new () { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };

            foreach ( char key in row )
            {
                Button button = new () { Content = key.ToString() };
                button.Click += Key_Click;
                rowPanel.Children.Add( button );
            }

            KeyRows.Children.Add( rowPanel );
        }

        Loaded += (_, _) => InputBox.Focus();
    }

    private void Insert(string value)
    {
        int caret = InputBox.CaretIndex;
        InputBox.Text = InputBox.Text.Insert( caret, value );
        InputBox.CaretIndex = caret + value.Length;
    }

    private void Key_Click(object sender, RoutedEventArgs e)
    {
        Insert( (string)((Button)sender).Content );
    }

    private void Space_Click(object sender, RoutedEventArgs e)
    {
        Insert( " " );
    }

    /// <summary>
    /// Removes the character left of the caret; at position 0 nothing changes. For example, "abc"
    /// with the caret at 2 becomes "ac" with the caret at 1.
    /// </summary>
    private void Backspace_Click(object sender, RoutedEventArgs e)
    {
        int caret = InputBox.CaretIndex;

        if ( caret > 0 )
        {
            InputBox.Text = InputBox.Text.Remove( caret - 1, 1 );
            InputBox.CaretIndex = caret - 1;
        }
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        Result = InputBox.Text;
        DialogResult = true;
    }
}
