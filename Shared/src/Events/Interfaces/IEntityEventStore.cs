namespace Shared.Events.Interfaces;

/// <summary>
/// Holds the handlers that screens register for entity events.
/// </summary>
public interface IEntityEventStore
{
    void RegisterHandler<TEvent>(Action<TEvent> handler);
}
