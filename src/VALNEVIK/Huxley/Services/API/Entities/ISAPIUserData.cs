/*
 * Stored password record of a user, holding the hash and salt bytes, the PasswordType that says
 * how they were made, and the user's id.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIUserData : IAggregateRoot
    {
        byte[] PasswordHash { get; set; }
        byte[] PasswordSalt { get; set; }
        PasswordType PasswordType { get; set; }
        int UserId { get; set; }
    }
}
