/*
 * Sale miscellaneous line that extends only the service sale line base, not IBusinessEventLine.
 */
namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPISaleEventMiscellaneousLine : ISAPISaleEventLineBase
    {
    }
}
