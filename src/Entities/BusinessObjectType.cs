namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of business objects that have no number of their own in their classes.
    /// </summary>
    public enum BusinessObjectType
    {
        /// <summary>The plain line of a draft sale (DraftEntityLine_TypeIds holds 17).</summary>
        DraftSaleEventLine = 17
    }
}
