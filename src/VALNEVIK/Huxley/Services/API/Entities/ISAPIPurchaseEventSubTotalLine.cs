using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPurchaseEventSubTotalLine : ISAPIPurchaseEventLineBase, IBusinessEventLine, IVoucherSubTotalLine, ISubTotalLine
    {
    }
}
