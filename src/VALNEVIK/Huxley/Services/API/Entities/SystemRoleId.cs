namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// Built-in roles, as stored in Role.SystemRoleEnum.
    /// </summary>
    public enum SystemRoleId
    {
        DefaultAdminRole
    }
}
