namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Stored in SaleOrder.Status. Open orders are those stored as 0, and a new order starts not
    /// filled, so not filled and open are the same state.
    /// </summary>
    public enum SaleOrderStatus
    {
        Open = 0,
        NotFilled = Open
    }
}
