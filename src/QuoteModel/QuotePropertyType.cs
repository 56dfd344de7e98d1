namespace VALNEVIK.Huxley.BusinessLayer.QuoteModel
{
    /// <summary>
    /// Stored Type of a purchase quote property or line, as the quote entities set it.
    /// </summary>
    public enum QuotePropertyType
    {
        Int = 1,
        String = 2,
        Float = 3,
        DateTime = 5,
        Rounding = 8
    }
}
