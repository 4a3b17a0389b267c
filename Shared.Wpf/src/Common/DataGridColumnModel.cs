/*
 * Base for declaring data grid columns in code: subclasses build a DataGridColumn in CreateColumn
 * from the init-only header, width and sort settings.
 */
using System.Windows.Controls;

namespace Shared.Wpf.Common;

public abstract class DataGridColumnModel
{
    public string Header
    {
        get;
        init;
    } = string.Empty;

    public string Width
    {
        get;
        init;
    } = "Auto";

    public bool IsSortable
    {
        get;
        init;
    } = true;

    public string? SortMemberPath
    {
        get;
        init;
    }

    public abstract DataGridColumn CreateColumn();

    /// <summary>
    /// Parses width text such as "Auto", "*" or "120" with WPF's own converter under the invariant
    /// culture.
    /// </summary>
    protected static DataGridLength ConvertToDataGridLength(string width)
    {
        return (DataGridLength)new DataGridLengthConverter().ConvertFromInvariantString( width )!;
    }
}
