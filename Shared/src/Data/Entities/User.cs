/*
 * User record holding a username, a display name and a password hash.
 */
namespace Shared.Data.Entities;

public class User : BaseEntity
{
    public string? Username { get; set; }
    public string? Name { get; set; }
    public string? PasswordHash { get; set; }
}
