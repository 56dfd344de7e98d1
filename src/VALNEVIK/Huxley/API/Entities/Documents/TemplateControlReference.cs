namespace VALNEVIK.Huxley.API.Entities.Documents
{
    /// <summary>
    /// The fields a form template's grid column can show; a column holds the member's name as its
    /// ColumnReference.
    /// </summary>
    public enum TemplateControlReference
    {
        ItemsItemId,
        ItemsDescription,
        ItemsUnitOfMeasure,
        ItemsQuantity,
        ItemsUnitPrice,
        ItemsDiscount,
        ItemsTax,
        ItemsAmount,
        StatementDate,
        StatementInvNo,
        StatementCustomerPoNo,
        StatementtotalAmount,
        StatementtotalPaid,
        StatementBalanceDue
    }
}
