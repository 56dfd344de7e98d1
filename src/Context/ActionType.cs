namespace VALNEVIK.Huxley.BusinessLayer.Context
{
    /// <summary>
    /// Stored Type of the actions that ask the user before creating a transaction from a template.
    /// Each is one above the Type of the action that creates the same transaction without asking
    /// (e.g. CreateSaleOrderFromTemplateAction is 1).
    /// </summary>
    public enum ActionType
    {
        PromptUserToCreateSaleOrderFromTemplateAction = 2,
        PromptUserToCreateSaleQuoteFromTemplateAction = 4,
        PromptUserToCreatePurchaseOrderFromTemplateAction = 6,
        PromptUserToCreatePurchaseQuoteFromTemplateAction = 8,
        PromptUserToCreateSaleEventFromTemplateAction = 10,
        PromptUserToCreatePurchaseEventFromTemplateAction = 12,
        PromptUserToCreateMoneyTransferEventFromTemplateAction = 20
    }
}
