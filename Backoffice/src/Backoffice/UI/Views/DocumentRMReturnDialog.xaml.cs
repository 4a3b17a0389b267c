using System.Windows;
using Shared.Data.Entities;

namespace Backoffice.UI.Views;

/// <summary>
/// Shows a closed document and its lines; the callers only open it.
/// </summary>
public partial class DocumentRMReturnDialog : Window
{
    public DocumentRMReturnDialog(Document document)
    {
        InitializeComponent();
        DataContext = document;
    }
}
