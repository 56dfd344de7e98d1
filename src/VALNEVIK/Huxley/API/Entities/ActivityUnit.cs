namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Minutes is 0: a null unit type reads as Minutes while new activities store 1.
    /// </summary>
    public enum ActivityUnit
    {
        Minutes = 0
    }
}
