/*
 * A plain class that declares no members, state or constructors.
 */
namespace Shared.Client.Wpf.ViewModels;

public class EggTransportViewModel
{
}
