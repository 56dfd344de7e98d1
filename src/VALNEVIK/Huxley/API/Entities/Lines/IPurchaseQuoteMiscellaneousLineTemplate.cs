/*
 * Joins the ISAPI financial template contract and the local one for purchase quotes, without
 * adding members.
 */
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseQuoteMiscellaneousLineTemplate : ISAPIPurchaseQuoteFinancialLineTemplate, IPurchaseQuoteFinancialLineTemplate
    {
    }
}
