namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The internal view of the account a tax code is paid into.
    /// </summary>
    public interface IIntTaxCodePaidAccount
    {
        IAccount Account { get; set; }
    }
}
