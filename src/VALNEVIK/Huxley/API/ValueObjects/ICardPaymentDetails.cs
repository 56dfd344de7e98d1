namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// The card part of payment details.
    /// </summary>
    public interface ICardPaymentDetails : IPaymentDetails
    {
        string CardNumber { get; set; }
        string CardName { get; set; }
        string AuthorisationCode { get; set; }
    }
}
