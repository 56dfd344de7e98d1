namespace VALNEVIK.Huxley.BusinessLayer.Helpers
{
    /// <summary>
    /// Stored Type of the lines of a sale order, as read back from a query row.
    /// </summary>
    public enum DtoType
    {
        OrderHeaderOnlyLine = 2,
        OrderSubTotalLine = 3,
        OrderFinancialLine = 4,
        OrderHeaderLine = 5,
        OrderFreightLine = 6,
        OrderTimeBillingLine = 7,
        OrderItemLine = 8,
        OrderRoundingLine = 9,
        OrderAdjustmentLine = 10,
        OrderMiscLine = 11,
        OrderProfessionalLine = 12
    }
}
