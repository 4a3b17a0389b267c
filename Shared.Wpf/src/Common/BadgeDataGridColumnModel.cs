/*
 * Describes a DataGrid column whose cells show a bound value as centred text inside a rounded,
 * padded Border, and builds that column in CreateColumn. Header, Width, sortability and sort path
 * come from the base DataGridColumnModel. This class adds the value's binding path and format plus
 * the badge's appearance. The cell template is built in code with FrameworkElementFactory, so each
 * cell gets its own Border and TextBlock bound to the row item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Shared.Wpf.Common;

public class BadgeDataGridColumnModel : DataGridColumnModel
{
    /// <summary>
    /// Property path on the row item that supplies the badge text. It must be given at
    /// initialisation.
    /// </summary>
    public required string Binding
    {
        get;
        init;
    }

    public string StringFormat
    {
        get;
        init;
    } = string.Empty;

    /// <summary>
    /// A binding path, not a colour: the Border's background is bound to this property of the row
    /// item. An empty or whitespace value falls back to red.
    /// </summary>
    public string Background
    {
        get;
        init;
    } = string.Empty;

    /// <summary>
    /// Unlike Background, this is a literal colour string in a form ColorConverter accepts, such as
    /// a colour name or a #-form. It is parsed once and applied to every cell.
    /// </summary>
    public string? Foreground
    {
        get;
        init;
    } = string.Empty;

    /// <summary>
    /// Parsed by FontWeightConverter, for example Bold or SemiBold. An empty value leaves the
    /// TextBlock's inherited weight.
    /// </summary>
    public string? FontWeight
    {
        get;
        set;
    } = string.Empty;

    public CornerRadius CornerRadius
    {
        get;
        set;
    } = new (10);

    /// <summary>
    /// The named arguments reorder the parameters, giving 8 on the left and right and 2 on the top
    /// and bottom.
    /// </summary>
    public Thickness Padding
    {
        get;
        set;
    } = new (top: 2, right: 8, bottom: 2, left: 8);

    public double MinWidth
    {
        get;
        set;
    } = 20d;

    public override DataGridColumn CreateColumn()
    {
        Binding columnTextBinding = new (Binding)
        {
            StringFormat = StringFormat
        };

        DataTemplate cellTemplate = CreateCellTemplate(columnTextBinding);

        // A template column is used because the badge is a composed visual rather than a plain
        // text cell.
        DataGridTemplateColumn dataGridColumn = new ()
        {
            Header = Header,
            Width = ConvertToDataGridLength(Width),
            CanUserSort = IsSortable,
            SortMemberPath = SortMemberPath,
            CellTemplate = cellTemplate
        };

        return dataGridColumn;
    }

    private DataTemplate CreateCellTemplate(Binding textBinding)
    {
        FrameworkElementFactory borderFactory = new (typeof(Border));
        borderFactory.SetValue(Border.PaddingProperty, Padding);
        borderFactory.SetValue(Border.CornerRadiusProperty, CornerRadius);
        borderFactory.SetValue(FrameworkElement.MinWidthProperty, MinWidth);
        // Centring keeps the Border sized to its text, at least MinWidth wide, instead of
        // stretching across the cell.
        borderFactory.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
        borderFactory.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

        if (!string.IsNullOrWhiteSpace(Background))
        {
            // The path resolves against each cell's DataContext, so every row's item supplies its
            // own brush.
            Binding bgBinding = new (Background);
            borderFactory.SetBinding(Border.BackgroundProperty, bgBinding);
        }
        else
        {
            borderFactory.SetValue(Border.BackgroundProperty, Brushes.Red);
        }

        FrameworkElementFactory textFactory = new (typeof(TextBlock));
        textFactory.SetBinding(TextBlock.TextProperty, textBinding);
        textFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Center);
        textFactory.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
        textFactory.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

        if (!string.IsNullOrWhiteSpace(Foreground))
        {
            // The brush is created here, once per column, so all cells share the same colour.
            textFactory.SetValue(TextBlock.ForegroundProperty, new SolidColorBrush((Color)ColorConverter.ConvertFromString(Foreground)));
        }

        if (!string.IsNullOrWhiteSpace(FontWeight))
        {
            textFactory.SetValue(TextBlock.FontWeightProperty, new FontWeightConverter().ConvertFromString(FontWeight));
        }

        // The TextBlock becomes the Border's single child, giving each cell a Border containing a
        // TextBlock.
        borderFactory.AppendChild(textFactory);

        DataTemplate template = new ()
        {
            VisualTree = borderFactory
        };

        return template;
    }
}
