using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Bank account details of a card, an account or an employee payment.
    /// </summary>
    public interface IBankingDetails : IValueObject
    {
        string BankName { get; set; }
        string BankNumber { get; set; }
        string AccountNumber { get; set; }
        string ABAAccountNumber { get; set; }
        string AccountName { get; set; }
        string Detail1 { get; set; }
        string Detail2 { get; set; }
        string Detail3 { get; set; }
        string FinancialInstitutionName { get; set; }
    }
}
