namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// A category's activity in one month.
    /// </summary>
    public interface ICategoryRegister
    {
    }
}
