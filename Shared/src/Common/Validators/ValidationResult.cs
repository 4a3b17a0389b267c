/*
 * Outcome of a check: Reason is empty when the result is valid and holds the message otherwise.
 */
namespace Shared.Common.Validators;

public class ValidationResult
{
    public bool IsValid { get; init; }
    public string Reason { get; init; } = string.Empty;

    public static ValidationResult Valid() => new() { IsValid = true };

    public static ValidationResult Invalid(string reason) => new() { IsValid = false, Reason = reason };
}
