namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of a draft entity property that holds a date (1 int, 3 float and 4 bool are
    /// set by their classes directly).
    /// </summary>
    public static class DraftEntityPropertyType
    {
        public const int DateTime = 5;
    }
}
