/*
 * Describes one supply entry through required, init-only identity, code, date and egg-count
 * fields, plus a settable zone list and an optional action. ZonesStr renders the zones as one
 * string, and DeepCopy returns a copy whose zone list is separate from the source.
 */
namespace Telvorix.Models;

public class Supply
{
	public required DateTime StartDateTime { get; init; }

	/// <summary>
	/// Must be given at construction, but null is an accepted value.
	/// </summary>
	public required DateTime? StopDateTime { get; init; }

	public required string Name { get; init; }

	public required string AdditionalCode { get; init; }

	public required string TraceCode1 { get; init; }

	public required string TraceCode2 { get; init; }

	public required UInt64 Id { get; init; }

	public required string ExternalId1 { get; init; }

	public required Int32 ExternalId2 { get; init; }

	public required string ShedNumber { get; init; }

	public required string EggType { get; init; }

	public required DateTime LayDate { get; init; }

	public required DateTime SupplyDate { get; init; }

	public required UInt64 PlannedEggs { get; init; }

	public required UInt64 AmountOfEggs { get; init; }

	public required string TicketNumber { get; init; }

	public required string InfeedType { get; init; }

	public required List<string> Zones { get; set; }

	public string? Action { get; set; }

	/// <summary>
	/// Rebuilt on every read, so zones ["A","B"] read as "A,B".
	/// </summary>
	public string ZonesStr { get { return String.Join(",", this.Zones); } }

	public Supply DeepCopy()
	{
		// MemberwiseClone copies every field shallowly, so Zones would otherwise be shared between
		// both objects.
		Supply newSupply = (Supply)this.MemberwiseClone();
		
		// Deep copy of the Zones list
		newSupply.Zones = Zones.ToList();

		return newSupply;
	}
}
