/*
 * Declares the login window view model, which has no members.
 */
namespace Shared.Client.ViewModels;

public class LoginWindowViewModel
{
}
