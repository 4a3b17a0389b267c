/*
 * Starts loading the documents of a series when constructed. It keeps the EC documents of the
 * given customer that are not deleted or canceled and that still have an undeleted line not yet
 * attached, and lists them by date. Select and Cancel report the outcome through RequestClose,
 * which the owning dialog subscribes to so it can close itself. Select is enabled only while a
 * document is selected.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Data.Entities;
using Shared.DI.Infrastructure;
using Shared.Interfaces;

namespace Shared.Client.ViewModels;

/// <summary>
/// Picks an EC document of one series and customer that still has lines not attached to the
/// document being edited.
/// </summary>
public partial class DocumentECSearchDialogViewModel : ObservableObject
{
    private readonly Guid _seriesId;
    private readonly Guid _customerId;
    private readonly Dictionary<Guid, List<Guid>> _sourceDocumentLineIds;

    /// <param name="sourceDocumentLineIds">EC document id → ids of its lines already attached.</param>
    public DocumentECSearchDialogViewModel(Guid seriesId, Guid customerId, Dictionary<Guid, List<Guid>> sourceDocumentLineIds)
    {
        _seriesId = seriesId;
        _customerId = customerId;
        _sourceDocumentLineIds = sourceDocumentLineIds;
        // The call is not awaited, so Documents fills as the load completes after the constructor
        // has returned.
        _ = LoadAsync();
    }

    public event Action<bool, Document?>? RequestClose;

    public ObservableCollection<Document> Documents { get; } = new();

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SelectCommand))]
    public partial Document? SelectedDocument { get; set; }

    private async Task LoadAsync()
    {
        var documents = await ServiceLocator.GetRequiredService<IDocumentService>()
            .GetAllAsync(_seriesId, nameof(Document.DocumentType), nameof(Document.DocumentStatus), nameof(Document.DocumentLines));
        foreach (var document in documents
            .Where(d => !d.IsDeleted && d.DocumentType?.Code == "EC" && d.CustomerId == _customerId && d.DocumentStatus?.Code != "canceled")
            .Where(d => (d.DocumentLines ?? []).Any(l => !l.IsDeleted && !IsAttached(d, l)))
            .OrderBy(d => d.Date))
        {
            Documents.Add(document);
        }
    }

    /// <summary>
    /// A line counts as attached when its document has an entry in the map and that entry lists the
    /// line's id; a document absent from the map has no attached lines.
    /// </summary>
    private bool IsAttached(Document document, DocumentLine line) =>
        _sourceDocumentLineIds.TryGetValue(document.Id!.Value, out var lineIds) && lineIds.Contains(line.Id!.Value);

    [RelayCommand(CanExecute = nameof(CanSelect))]
    private void Select()
    {
        RequestClose?.Invoke(true, SelectedDocument);
    }

    private bool CanSelect() => SelectedDocument != null;

    [RelayCommand]
    private void Cancel()
    {
        // Passes false and no document, so the dialog closes without a result.
        RequestClose?.Invoke(false, null);
    }
}
