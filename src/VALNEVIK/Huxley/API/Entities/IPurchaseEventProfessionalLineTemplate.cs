/*
 * Professional variant of the purchase financial line template; adds no members.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseEventProfessionalLineTemplate : IPurchaseEventFinancialLineTemplate
    {
    }
}
