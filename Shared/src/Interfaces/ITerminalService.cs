using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface ITerminalService
{
    Task<Terminal?> FindByIdAsync(Guid id, params string[]? includes);
    /// <summary>Inserts or updates the terminal and returns it as saved.</summary>
    Task<Terminal> SaveAsync(Terminal terminal);
}
