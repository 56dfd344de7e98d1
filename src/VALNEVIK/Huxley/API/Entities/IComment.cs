/*
 * A comment contract exposing a settable Description string and nothing else.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IComment
    {
        string Description { get; set; }
    }
}
