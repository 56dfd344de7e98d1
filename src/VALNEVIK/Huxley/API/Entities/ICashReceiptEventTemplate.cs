/*
 * A marker contract over IBusinessEventTemplate that declares no members of its own.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashReceiptEventTemplate : IBusinessEventTemplate
    {
    }
}
