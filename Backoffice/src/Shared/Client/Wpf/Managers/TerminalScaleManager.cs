/*
 * A plain class that declares no members, fields or constructors.
 */
namespace Shared.Client.Wpf.Managers;

public class TerminalScaleManager
{
}
