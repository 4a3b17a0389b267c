/*
 * Finds terminals by id and saves them. On save it stamps timestamps, syncs the terminal through
 * the repository and then reloads it.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class TerminalService : ITerminalService
{
    private readonly ITerminalRepository _repository;

    public TerminalService(ITerminalRepository repository)
    {
        _repository = repository;
    }

    public Task<Terminal?> FindByIdAsync(Guid id, params string[]? includes) => _repository.FindByIdAsync(id, includes);

    public async Task<Terminal> SaveAsync(Terminal terminal)
    {
        var now = DateTime.UtcNow;
        // A null Id marks a new terminal, so only then is CreatedAt set.
        if (terminal.Id == null)
        {
            terminal.CreatedAt = now;
        }
        terminal.UpdatedAt = now;
        await _repository.SyncAsync(terminal);
        // SyncAsync must leave an Id on the terminal, or .Value throws; the reload returns the
        // stored state.
        return (await _repository.FindByIdAsync(terminal.Id!.Value))!;
    }
}
