/*
 * Keeps a list of handlers for each event type. Registration runs under a lock on the dictionary,
 * so two concurrent registrations for a new event type end up sharing one list.
 */
using Shared.Events.Interfaces;

namespace Shared.Events.Services;

public class EntityEventStore : IEntityEventStore
{
    private readonly Dictionary<Type, List<Delegate>> _handlers = new();

    public void RegisterHandler<TEvent>(Action<TEvent> handler)
    {
        lock (_handlers)
        {
            if (!_handlers.TryGetValue(typeof(TEvent), out var handlers))
            {
                _handlers[typeof(TEvent)] = handlers = new List<Delegate>();
            }
            handlers.Add(handler);
        }
    }
}
