/*
 * Time billing template for sale orders that joins the ISAPI and local financial template
 * contracts and adds a get-only mutable unit amount, changed in place through IMutableAmount.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleOrderTimeBillingLineTemplate : ISAPISaleOrderFinancialLineTemplate, ISaleOrderFinancialLineTemplate
    {
        IMutableAmount UnitAmount { get; }
    }
}
