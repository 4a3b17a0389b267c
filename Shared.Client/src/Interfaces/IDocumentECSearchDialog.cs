namespace Shared.Client.Interfaces;

/// <summary>
/// Dialog interface for searching EC documents
/// </summary>
public interface IDocumentECSearchDialog
{
    /// <summary>
    /// The selected document
    /// </summary>
    Shared.Data.Entities.Document? Result { get; set; }

    /// <summary>
    /// Shows the dialog modally
    /// </summary>
    /// <returns>True if success, false or null otherwise</returns>
    bool? ShowDialog();
}
