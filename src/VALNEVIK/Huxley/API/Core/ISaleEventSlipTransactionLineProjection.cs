/*
 * A projection of a sale line taken from a time billing slip: the slip id, the activity, and the
 * cost per hour.
 */
using VALNEVIK.Huxley.API.Entities.TimeBilling;

namespace VALNEVIK.Huxley.API.Core
{
    public interface ISaleEventSlipTransactionLineProjection
    {
        int SlipId { get; set; }
        IActivity Activity { get; set; }
        decimal CostPerHour { get; set; }
    }
}
