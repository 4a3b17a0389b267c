/*
 * Declares TerminalTemplateDetailVM, a class with no members, base type or interfaces.
 */
namespace Backoffice.UI.ViewModels;

public class TerminalTemplateDetailVM
{
}
