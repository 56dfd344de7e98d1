namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of the transfer money template and of its lines.
    /// </summary>
    public enum BusinessEventTemplates
    {
        TransferMoneyTemplate = 9,
        TransferMoneyLineTemplate = 30
    }
}
