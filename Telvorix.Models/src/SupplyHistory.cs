namespace Telvorix.Models;

/// <summary>
/// History supplies for machine
/// </summary>
public class SupplyHistory
{
	/// <summary>Machine number</summary>
	public required UInt64 MachineNumber { get; init; }

	/// <summary>Creation time</summary>
	public required DateTime CreationDateTime { get; init; }

	/// <summary>Version number</summary>
	public required string Version { get; init; }

	/// <summary>
	/// Must be set at creation, but the list itself can still be changed afterwards.
	/// </summary>
	public required List<Supply> Supplies { get; init; }
}
