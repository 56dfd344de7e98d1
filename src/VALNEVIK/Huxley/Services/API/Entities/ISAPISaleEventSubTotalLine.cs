/*
 * Sale subtotal line that joins the service sale line base, the business event line and the
 * subtotal line contract.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPISaleEventSubTotalLine : ISAPISaleEventLineBase, IBusinessEventLine, ISaleEventSubTotalLine
    {
    }
}
