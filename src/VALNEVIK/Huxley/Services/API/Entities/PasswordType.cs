namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// How a user's password is stored (the D1 column of the user's password record).
    /// </summary>
    public enum PasswordType
    {
        /// <summary>No password is stored; the user must set one.</summary>
        None = 0,

        /// <summary>An unsalted MD5 hash of old files, replaced by SHA256 at the next sign-in.</summary>
        Md5 = 1,

        /// <summary>A salted SHA256 hash.</summary>
        SHA256 = 2
    }
}
