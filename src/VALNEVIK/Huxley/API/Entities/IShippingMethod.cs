/*
 * A shipping method business object with a settable description.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IShippingMethod : IBusinessObject
    {
        string Description { get; set; }
    }
}
