namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Type codes of the sale order line rows. The lines and the template lines number their
    /// kinds apart: the Header* codes 4 to 10 are the financial template lines, listed in
    /// SaleOrderFinancialLineTemplate_TypeIds in code order.
    /// </summary>
    public enum SaleOrderLineType
    {
        HeaderQuote = 2,
        HeaderFinancial = 4,
        HeaderInitial = 5,
        HeaderFreight = 6,
        HeaderMoney = 7,
        HeaderPrepayment = 8,
        HeaderProgress = 9,
        HeaderRecon = 10,

        Rounding = 9
    }
}
