/*
 * Declares a dialog view model class with no members defined.
 */
namespace Shared.Client.ViewModels;

public class SearchOpenShippingsDialogViewModel
{
}
