/*
 * Declares UserService as an IUserService type with no members of its own.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class UserService : IUserService
{
}
