using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPurchasedItem : ICloneable<ISAPIPurchasedItem>, IPurchasedItem
    {
        decimal LastPurchasedPrice { get; set; }
    }
}
