namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of the time billing lines of sale orders and their templates.
    /// </summary>
    public static class SaleOrderType
    {
        public const int TimeBilling = 7;
    }
}
