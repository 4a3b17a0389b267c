/*
 * Declares User storage with only the shared IRepository calls.
 */
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface IUserRepository : IRepository<User>
{
}
