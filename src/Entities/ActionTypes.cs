namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of the banking and journal actions that ask the user before creating a
    /// transaction from a template; one above the Type of the action that creates it without
    /// asking (e.g. CreateCashPaymentEventFromTemplateAction is 13).
    /// </summary>
    public enum ActionTypes
    {
        PromptUserToCreateCashPaymentEventFromTemplateAction = 14,
        PromptUserToCreateCashReceiptEventFromTemplateAction = 16,
        PromptUserToCreateGeneralAccountingEventFromTemplateAction = 18
    }
}
