namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of tax transaction components (1 base, 2 claimable, 3 withheld, 4 expensed, 6 non-postable).
    /// </summary>
    public enum TaxTransactionComponentType
    {
        PostEventComponent = 5
    }
}
