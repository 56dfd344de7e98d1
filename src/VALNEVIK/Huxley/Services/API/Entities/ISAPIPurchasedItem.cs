/*
 * Service-layer purchasing details of an item, which can be cloned and loaded, with the last
 * purchased price added as a decimal.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPurchasedItem : ICloneable<ISAPIPurchasedItem>, IPurchasedItem, ILoadable
    {
        decimal LastPurchasedPrice { get; set; }
    }
}
