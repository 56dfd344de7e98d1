namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Type codes of the financial purchase order line rows, 4 to 11 in code order (the lines
    /// listed in PurchaseOrderFinancialLine_TypeIds; Expense is the plain financial line).
    /// </summary>
    public enum PurchaseOrderLineType
    {
        Expense = 4,
        AssetsAndLiabilities = 5,
        RecurringTransactions = 6,
        FreightHeader = 7,
        FreightExpense = 8,
        GSTAdjustment = 9,
        GSTExpense = 10,
        GSTLCT = 11
    }
}
