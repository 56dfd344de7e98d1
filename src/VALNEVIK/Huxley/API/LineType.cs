namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Type codes of the sale lines, shared by the sale event lines and the draft sale event lines.
    /// </summary>
    public enum LineType
    {
        Sale = 17,
        SaleItem = 19,
        SaleEventItemLine = SaleItem,
        SaleHeader = 20,
        SaleSubTotal = 21,
        SaleFreight = 22
    }
}
