/*
 * A list value contract exposing only a settable string Value.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICustomListValue
    {
        string Value { get; set; }
    }
}
