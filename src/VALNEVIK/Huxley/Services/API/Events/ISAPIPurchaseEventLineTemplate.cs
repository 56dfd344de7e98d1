/*
 * Purchase line template joining the financial template base, the generic event line template and
 * the public purchase line template contract.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIPurchaseEventLineTemplate : ISAPIPurchaseEventFinancialLineTemplate, IBusinessEventLineTemplate, IPurchaseEventLineTemplate
    {
    }
}
