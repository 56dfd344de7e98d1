/*
 * Plain purchase line template; inherits everything from the financial line template.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseEventLineTemplate : IPurchaseEventFinancialLineTemplate
    {
    }
}
