/*
 * Declares SourceJournalType as an enum with no named values; any value comes from a cast number.
 */
namespace VALNEVIK.Huxley.API
{
    public enum SourceJournalType
    {
    }
}
