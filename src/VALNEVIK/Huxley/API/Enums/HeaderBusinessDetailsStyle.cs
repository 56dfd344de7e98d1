/*
 * Normal is the only value, so it is also the default.
 */
namespace VALNEVIK.Huxley.API.Enums
{
    public enum HeaderBusinessDetailsStyle
    {
        Normal,
    }
}
