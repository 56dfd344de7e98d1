/*
 * Sale historical line that joins the service sale line base, the business event line and the
 * historical line contract.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPISaleEventHistoricalLine : ISAPISaleEventLineBase, IBusinessEventLine, ISaleEventHistoricalLine
    {
    }
}
