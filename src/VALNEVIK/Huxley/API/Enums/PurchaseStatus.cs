namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// Stored Status of a purchase order: new (0) until it is converted to a bill.
    /// </summary>
    public enum PurchaseStatus
    {
        New = 0,
        Converted = 1
    }
}
