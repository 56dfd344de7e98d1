/*
 * Financial line contract for drafts that carries only an account id, which may be null.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IDraftVoucherFinancialLine
    {
        int? AccountId { get; set; }
    }
}
