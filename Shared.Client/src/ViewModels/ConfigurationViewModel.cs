/*
 * Declares a view model class with no members or state.
 */
namespace Shared.Client.ViewModels;

public class ConfigurationViewModel
{
}
