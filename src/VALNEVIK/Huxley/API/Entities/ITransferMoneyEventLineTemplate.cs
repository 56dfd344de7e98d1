/*
 * An event line template carrying a nullable account id and a nullable amount.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITransferMoneyEventLineTemplate : IBusinessEventLineTemplate
    {
        int? AccountId { get; set; }
        decimal? Amount { get; set; }
    }
}
