namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of the transfer money event lines.
    /// </summary>
    public enum BusinessEvents
    {
        TransferMoneyLine = 76
    }
}
