/*
 * Declares an empty view model class with no properties or commands.
 */
namespace Shared.Client.ViewModels;

public class ReprintLabelsViewModel
{
}
