namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of business event templates (transfer templates are 3 to 9; see
    /// BaseTransferEventTemplate_TypeIds).
    /// </summary>
    public enum BusinessEventTemplateType
    {
        GeneralAccounting = 8
    }
}
