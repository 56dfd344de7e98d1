namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The internal view of a custom list value.
    /// </summary>
    public interface IIntCustomListValue
    {
    }
}
