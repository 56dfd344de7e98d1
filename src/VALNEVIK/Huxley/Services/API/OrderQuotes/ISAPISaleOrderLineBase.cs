/*
 * Root of the sale order line interfaces, with ICloneable typed to itself and the business object
 * line contract; it declares no Reverse.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrderLineBase : ICloneable<ISAPISaleOrderLineBase>, ISaleOrderLineBase, IBusinessObjectLine
    {
    }
}
