namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// Stored as the short value of its BaslinkOptions column.
    /// </summary>
    public enum BASAccountingBasis : short
    {
    }
}
