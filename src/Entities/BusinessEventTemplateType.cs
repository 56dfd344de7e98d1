namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of business event templates. Transfer templates are 3 to 9 (see
    /// BaseTransferEventTemplate_TypeIds) and take their event's type id, as a general journal
    /// template does (GeneralAccountingEvent_TypeId).
    /// </summary>
    public enum BusinessEventTemplateType
    {
        GeneralAccounting = 2
    }
}
