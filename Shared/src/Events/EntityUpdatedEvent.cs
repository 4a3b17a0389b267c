namespace Shared.Events;

/// <summary>
/// Raised when an entity of type <typeparamref name="T"/> was changed elsewhere; screens register for it to reload what they show.
/// </summary>
public class EntityUpdatedEvent<T>
{
}
