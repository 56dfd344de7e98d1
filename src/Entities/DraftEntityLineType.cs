namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of draft entity lines; a draft sale line has the number of the sale line it
    /// becomes (header 20, subtotal 21, freight 22).
    /// </summary>
    public static class DraftEntityLineType
    {
        public const int DraftSaleEventFreightLine = 22;
    }
}
