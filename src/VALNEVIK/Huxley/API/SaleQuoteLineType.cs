namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Type codes of the sale quote line rows (the *_TypeId fields of the sale quote line
    /// entities). Quote lines and quote template lines number some kinds differently, so
    /// TemplateSale shares its code with Financial.
    /// </summary>
    public enum SaleQuoteLineType
    {
        Sale = 1,
        Header = 2,
        SubTotal = 3,
        DetailLine = 4,
        Financial = 5,
        Freight = 6,
        TimeBilling = 7,
        Inventory = 8,
        Rounding = 9,
        Adjustment = 10,
        Miscellaneous = 11,
        Professional = 12,

        TemplateSale = 5
    }
}
