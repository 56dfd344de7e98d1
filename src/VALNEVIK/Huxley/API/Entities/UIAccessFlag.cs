namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// What opening a company file asks of its user interface access; RequiresAuthentication
    /// means a user must log in.
    /// </summary>
    public enum UIAccessFlag
    {
        RequiresAuthentication
    }
}
