/*
 * Activity rate source enumeration with no named members; values come only from casts.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum ActivityRateSource
    {
    }
}
