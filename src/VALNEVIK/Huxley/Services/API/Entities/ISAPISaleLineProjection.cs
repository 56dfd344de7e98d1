/*
 * Projection of a sale line that holds the activity, item and location objects it refers to; it is
 * neither an aggregate root nor a line type.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPISaleLineProjection
    {
        IActivity Activity { get; set; }
        IItem Item { get; set; }
        ILocation Location { get; set; }
    }
}
