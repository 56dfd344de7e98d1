/*
 * Address value object: IAddress plus ICloneable over its own type, nothing else.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPIAddress : IAddress, ICloneable<ISAPIAddress>
    {
    }
}
