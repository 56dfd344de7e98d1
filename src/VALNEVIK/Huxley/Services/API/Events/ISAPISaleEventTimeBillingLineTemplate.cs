/*
 * Time billing sale line template: a financial line template that also carries the time billing
 * line contract.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPISaleEventTimeBillingLineTemplate : ISAPISaleEventFinancialLineTemplate, IBusinessEventLineTemplate, ITimeBillingLine
    {
    }
}
