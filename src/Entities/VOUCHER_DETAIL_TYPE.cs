namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of voucher detail lines.
    /// </summary>
    public enum VOUCHER_DETAIL_TYPE
    {
        QUOTE_LINE = 5
    }
}
