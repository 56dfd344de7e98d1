/*
 * Term value object: a domain object and ITerm, cloneable to its own type.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPITerm : ICloneable<ISAPITerm>, IDomainObject, ITerm
    {
    }
}
