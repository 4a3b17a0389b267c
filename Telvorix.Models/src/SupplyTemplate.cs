/*
 * Holds a supply's name, code, external-id, shed and egg-type fields without its dates, counts or
 * zones; each value is required and init-only.
 */
namespace Telvorix.Models;

public class SupplyTemplate
{
    public required string Name { get; init; }

	public required string AdditionalCode { get; init; }

	public required string TraceCode1 { get; init; }

	public required string TraceCode2 { get; init; }

	public required string ExternalId1 { get; init; }

	public required Int32 ExternalId2 { get; init; }

	public required string ShedNumber { get; init; }

	public required string EggType { get; init; }
}
