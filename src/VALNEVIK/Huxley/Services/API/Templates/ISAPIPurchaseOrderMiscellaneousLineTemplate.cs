/*
 * Purchase order miscellaneous line; inherits the financial line template with nothing added.
 */
namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseOrderMiscellaneousLineTemplate : ISAPIPurchaseOrderFinancialLineTemplate
    {
    }
}
