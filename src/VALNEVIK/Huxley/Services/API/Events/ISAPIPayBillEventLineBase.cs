/*
 * Pay bill line base adding ICloneable typed to itself, a CreateDuplicate that returns this same
 * interface, and a parameterless Reverse.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIPayBillEventLineBase : IPayBillEventLineBase, ICloneable<ISAPIPayBillEventLineBase>
    {
        ISAPIPayBillEventLineBase CreateDuplicate();
        void Reverse();
    }
}
