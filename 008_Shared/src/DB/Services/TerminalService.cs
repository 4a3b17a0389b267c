using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class TerminalService(ITerminalRepository repository) : ITerminalService
{
    public Task<Terminal?> FindByIdAsync(Guid id, params string[]? includes) => repository.FindByIdAsync(id, includes);

    public async Task<Terminal> SaveAsync(Terminal terminal)
    {
        var now = DateTime.UtcNow;
        if (terminal.Id == null)
        {
            terminal.CreatedAt = now;
        }
        terminal.UpdatedAt = now;
        await repository.SyncAsync(terminal);
        return (await repository.FindByIdAsync(terminal.Id!.Value))!;
    }
}
