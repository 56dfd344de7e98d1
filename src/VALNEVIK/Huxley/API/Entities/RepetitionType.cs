/*
 * Times is 0, Until 1 and Forever 2, so Times is the default.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum RepetitionType
    {
        Times,
        Until,
        Forever
    }
}
