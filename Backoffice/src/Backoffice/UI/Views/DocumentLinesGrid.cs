using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Shared.Client.Models;

namespace Backoffice.UI.Views;

/// <summary>
/// What the document windows do with the editable cells of their lines grids.
/// </summary>
public static class DocumentLinesGrid
{
    /// <summary>
    /// Selects the line whose cell got the focus, so that the view model's selected line is the one being edited.
    /// </summary>
    public static void Select(object sender, RoutedEventArgs e)
    {
        if (e.OriginalSource is FrameworkElement { DataContext: DocumentLineModel line })
        {
            ((DataGrid)sender).SelectedItem = line;
        }
    }

    /// <summary>
    /// Writes the cell's text to its line before the view model reads it; returns the line.
    /// </summary>
    public static DocumentLineModel? Commit(object sender)
    {
        var textBox = (TextBox)sender;
        textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        return textBox.DataContext as DocumentLineModel;
    }

    /// <summary>
    /// True for Enter in a cell of the last line.
    /// </summary>
    public static bool IsEndOfLine(object sender, KeyEventArgs e, IList<DocumentLineModel> lines)
    {
        if (e.Key != Key.Enter)
        {
            return false;
        }
        var line = Commit(sender);
        return line != null && lines.Count > 0 && ReferenceEquals(lines[^1], line);
    }
}
