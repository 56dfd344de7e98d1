namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// An account's activity and adjustments in one month.
    /// </summary>
    public interface IAccountRegister
    {
    }
}
