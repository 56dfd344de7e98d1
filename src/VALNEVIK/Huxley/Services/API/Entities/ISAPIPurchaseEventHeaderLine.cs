using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPurchaseEventHeaderLine : ISAPIPurchaseEventLineBase, IBusinessEventLine
    {
    }
}
