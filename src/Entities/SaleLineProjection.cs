/*
 * A settable holder that groups an item, a location and an activity for a sale line projection.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public sealed class SaleLineProjection : ISAPISaleLineProjection
    {
        public IItem Item { get; set; }
        public ILocation Location { get; set; }
        public IActivity Activity { get; set; }
    }
}
