/*
 * A marker contract that adds nothing to the Amount and AccountId members of
 * ICashReceiptEventLineTemplateBase.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashReceiptEventLineTemplate : ICashReceiptEventLineTemplateBase
    {
    }
}
