namespace Shared.Client.Interfaces;

/// <summary>
/// Dialog interface for searching open shippings
/// </summary>
public interface ISearchOpenShippingsDialog
{
    /// <summary>
    /// The selected shipping
    /// </summary>
    Shared.Data.Entities.Document? Result { get; set; }

    /// <summary>
    /// Shows the dialog modally
    /// </summary>
    /// <returns>True if success, false or null otherwise</returns>
    bool? ShowDialog();
}
