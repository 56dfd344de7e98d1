/*
 * Miscellaneous sale quote template whose whole contract comes from
 * ISaleQuoteFinancialLineTemplate.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleQuoteMiscellaneousLineTemplate : ISaleQuoteFinancialLineTemplate
    {
    }
}
