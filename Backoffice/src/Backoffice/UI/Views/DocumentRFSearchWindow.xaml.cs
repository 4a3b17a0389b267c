/*
 * The window binds to itself. Once loaded, it fetches the series' documents with their type,
 * status and lines and keeps those that are not deleted, have type code RF, belong to the supplier
 * and are not canceled. A kept document also needs at least one non-deleted line that linkedLines
 * does not list for it. Matches are shown oldest first, and picking one enables the select
 * command, which sets Result and closes with true.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.DI.Infrastructure;
using Shared.Interfaces;

namespace Backoffice.UI.Views;

/// <summary>
/// Picks an RF document of one series and supplier that still has lines not linked to the
/// document being edited; the result carries its lines.
/// </summary>
[ObservableObject]
public partial class DocumentRFSearchWindow : Window
{
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SelectCommand))]
    private Document? selectedDocument;

    /// <param name="linkedLines">RF document id → ids of its lines already linked.</param>
    public DocumentRFSearchWindow(Guid seriesId, Guid supplierId, Dictionary<Guid, List<Guid>> linkedLines)
    {
        InitializeComponent();
        DataContext = this;
        Loaded += async (sender, e) =>
        {
            try
            {
                // The includes are named by property so that type, status and lines come back
                // filled in for the filter below.
                var documents = await ServiceLocator.GetRequiredService<IDocumentService>()
                    .GetAllAsync(seriesId, nameof(Document.DocumentType), nameof(Document.DocumentStatus), nameof(Document.DocumentLines));
                // A document with no type is excluded, and one with no status is kept. Example:
                // document D has lines L1 and L2, and linkedLines maps D to [L1]; L2 is free, so D
                // is listed. With [L1, L2], or with no lines at all, D is skipped.
                foreach (var document in documents
                    .Where(d => !d.IsDeleted && d.DocumentType?.Code == "RF" && d.SupplierId == supplierId && d.DocumentStatus?.Code != "canceled")
                    .Where(d => (d.DocumentLines ?? []).Any(l => !l.IsDeleted
                        && !(linkedLines.TryGetValue(d.Id!.Value, out var lineIds) && lineIds.Contains(l.Id!.Value))))
                    .OrderBy(d => d.Date))
                {
                    Documents.Add(document);
                }
            }
            catch (Exception ex)
            {
                // A failed load shows an error dialog and leaves the list as filled so far.
                ServiceLocator.GetRequiredService<IMessageDialogManager>().Show(ex.Message, "Erro interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        };
    }

    public Document? Result { get; private set; }

    public ObservableCollection<Document> Documents { get; } = new();

    [RelayCommand(CanExecute = nameof(CanSelect))]
    private void Select()
    {
        Result = SelectedDocument;
        DialogResult = true;
    }

    private bool CanSelect() => SelectedDocument != null;
}
