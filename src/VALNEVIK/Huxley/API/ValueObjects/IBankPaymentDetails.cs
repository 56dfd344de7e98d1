namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// The bank (cheque) part of payment details.
    /// </summary>
    public interface IBankPaymentDetails : IPaymentDetails
    {
        string BankNumber { get; set; }
        string AccountNumber { get; set; }
        string AccountName { get; set; }
        string ChequeNumber { get; set; }
    }
}
