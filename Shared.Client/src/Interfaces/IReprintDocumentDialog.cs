namespace Shared.Client.Interfaces;

/// <summary>
/// Dialog interface for reprinting documents
/// </summary>
public interface IReprintDocumentDialog
{
    /// <summary>
    /// Shows the dialog modally
    /// </summary>
    /// <returns>True if document was reprinted, false or null otherwise</returns>
    bool? ShowDialog();
}
