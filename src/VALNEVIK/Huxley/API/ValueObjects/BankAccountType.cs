namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Kind of bank account of an account's bank details. Values are the numbers stored in
    /// AccountBankDetail.BankAccountType; the code names none of them.
    /// </summary>
    public enum BankAccountType
    {
    }
}
