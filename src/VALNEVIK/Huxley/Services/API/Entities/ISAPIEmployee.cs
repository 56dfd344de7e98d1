/*
 * An IEmployee that is cloneable as ISAPIEmployee; it declares nothing else.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Processors;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIEmployee : ICloneable<ISAPIEmployee>, IEmployee
    {
    }
}
