namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The internal view of the account a tax code is collected into.
    /// </summary>
    public interface IIntTaxCodeCollectedAccount
    {
        IAccount Account { get; set; }
    }
}
