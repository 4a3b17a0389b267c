/*
 * Keypad window that edits a number as text. Digit buttons append their content, backspace and
 * clear trim the text, and OK copies it to Result and closes with a true DialogResult. The text is
 * not parsed or checked here.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Shared.Wpf.Dialogs;

public partial class NumericKeypadDialog : Window
{
    public string Result
    {
        get;
        private set;
    } = string.Empty;

    public NumericKeypadDialog(string text, string title)
    {
        InitializeComponent();

        Title = title;
        ValueBox.Text = text;
        // The decimal key shows the current culture's separator, for example a comma under pt-PT,
        // so the key matches the culture the caller parses with.
        DecimalButton.Content = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
    }

    private void Digit_Click(object sender, RoutedEventArgs e)
    {
        ValueBox.Text += (string)((Button)sender).Content;
    }

    private void Backspace_Click(object sender, RoutedEventArgs e)
    {
        if ( ValueBox.Text.Length > 0 )
        {
            // Drops the last character. The length test stops an empty box from failing on the
            // range.
            ValueBox.Text = ValueBox.Text[..^1];
        }
    }

    private void Clear_Click(object sender, RoutedEventArgs e)
    {
        ValueBox.Text = string.Empty;
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        Result = ValueBox.Text;
        DialogResult = true;
    }
}
