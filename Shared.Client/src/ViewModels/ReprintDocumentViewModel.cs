/*
 * Declares a view model class with no members or behaviour.
 */
namespace Shared.Client.ViewModels;

public class ReprintDocumentViewModel
{
}
