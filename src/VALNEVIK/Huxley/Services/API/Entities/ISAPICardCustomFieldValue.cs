/*
 * A business object combining ICardCustomFieldValue with cloning typed to this interface; it has
 * no other members.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPICardCustomFieldValue : IBusinessObject, ICardCustomFieldValue, ICloneable<ISAPICardCustomFieldValue>
    {
    }
}
