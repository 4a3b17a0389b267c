/*
 * The container creates a fresh one each time IAuthService is requested.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class AuthService : IAuthService
{
}
