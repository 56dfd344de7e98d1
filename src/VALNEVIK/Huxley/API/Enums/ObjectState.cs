/*
 * Enum with no named values; instances are bare numbers, default zero.
 */
namespace VALNEVIK.Huxley.API.Enums
{
    public enum ObjectState
    {
    }
}
